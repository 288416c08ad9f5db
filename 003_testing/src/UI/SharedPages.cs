/*
 * Serves three shared popup pages that work on any business table named in the query string.
 * SharedPageTables turns a table code name into its singleton table by reflection, and each page
 * calls Authorize before touching data. ExportFieldValue writes one field of one record straight
 * into the response. SelectFileToImport parses an uploaded CSV with ParseCsv and saves a record
 * per row in Import, all inside one transaction. LargeListSelector lists value and display pairs
 * and builds script links that set the chosen value in the opener window's dropdown and close the
 * popup.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace testing.UI
{
// Helpers of the shared pages: the part's table named by its code name ("BugsSummary" →
// testing.Business.BugsSummaryTable.Instance).
internal static class SharedPageTables
{
    public static PrimaryKeyTable GetTable(string tableName)
    {
        // Looks only in this assembly and needs the exact namespace and suffix, so a differently
        // cased or unknown name gives null and the ArgumentException.
        Type type = typeof(SharedPageTables).Assembly.GetType("testing.Business." + tableName + "Table");
        if (type == null)
        {
            throw new ArgumentException("Unknown table: " + tableName);
        }
        // FlattenHierarchy lets a static Instance declared on a base class be found as well;
        // GetValue(null) reads a static field.
        FieldInfo instance = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        return (PrimaryKeyTable)instance.GetValue(null);
    }
}

// Web Page: ExportFieldValue (Shared/ExportFieldValue.aspx?Table=&Field=&Record=, values encrypted):
// sends one field of one record: an image or file column as its bytes, any other column as text.
public class ExportFieldValue
        : BaseApplicationPage, IRequiresSessionState
{
    public ExportFieldValue()
    {
        this.Load += new EventHandler(this.Page_Load);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        // Authorization comes before any parameter is decrypted or data is read.
        this.Authorize(this.GetAuthorizedRoles());

        // Table, field and record are all decrypted from the query string; the field is matched by
        // any of its names.
        PrimaryKeyTable table = SharedPageTables.GetTable(this.Decrypt(this.Request.QueryString["Table"]));
        BaseColumn col = table.TableDefinition.ColumnList.GetByAnyName(this.Decrypt(this.Request.QueryString["Field"]));
        BaseRecord rec;
        try
        {
            // Only the read is in the transaction, which is ended in finally before the response
            // is written, even if the lookup throws.
            DbUtils.StartTransaction();
            rec = (BaseRecord)table.GetRecordData(this.Decrypt(this.Request.QueryString["Record"]), false);
        }
        finally
        {
            DbUtils.EndTransaction();
        }

        // Clear drops anything already buffered so the body holds only this value.
        this.Response.Clear();
        if (col is ImageColumn)
        {
            ColumnValue value = rec.GetValue(col);
            // A null image yields an empty body, which ImageContentType reports as
            // application/octet-stream.
            byte[] data = value.IsNull ? new byte[0] : value.ToBinary();
            this.Response.ContentType = ImageContentType(data);
            this.Response.BinaryWrite(data);
        }
        else
        {
            this.Response.ContentType = "text/html";
            // The formatted text is HTML-encoded, so markup stored in a field shows as text
            // instead of being rendered.
            this.Response.Write(NetUtils.EncodeStringForHtmlDisplay(rec.Format(col)));
        }
        this.Response.Flush();
        // Flush sends the value, SuppressContent keeps the page's own markup out, and
        // CompleteRequest skips the rest of the pipeline.
        this.Response.SuppressContent = true;
        this.Context.ApplicationInstance.CompleteRequest();
    }

    // The image type told by the file's first bytes (PNG, GIF, JPEG, BMP), else plain bytes.
    private static string ImageContentType(byte[] data)
    {
        // Each length check makes sure the compared bytes exist; data shorter than every
        // signature, including an empty array, falls through to application/octet-stream.
        if (data.Length > 3 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
        {
            return "image/png";
        }
        if (data.Length > 2 && data[0] == (byte)'G' && data[1] == (byte)'I' && data[2] == (byte)'F')
        {
            return "image/gif";
        }
        if (data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8)
        {
            return "image/jpeg";
        }
        if (data.Length > 1 && data[0] == (byte)'B' && data[1] == (byte)'M')
        {
            return "image/bmp";
        }
        return "application/octet-stream";
    }
}

// Web Page: SelectFileToImport (Shared/SelectFileToImport.aspx?TableName=X, encrypted), opened by the
// Import buttons: adds a record for every row of an uploaded CSV file whose first row names the columns
// (the form the Export buttons write: column names or titles, values as displayed).
public class SelectFileToImport
        : BaseApplicationPage, IRequiresSessionState
{
    protected FileUpload InputFile;
    protected ThemeButton ImportButton;
    protected ThemeButton CancelButton;
    protected Label ImportMessage;

    public SelectFileToImport()
    {
        this.Init += new EventHandler(this.Page_InitializeEventHandlers);
        this.Load += new EventHandler(this.Page_Load);
    }

    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
        // Handlers are wired in Init so they are attached before postback events are raised.
        this.ImportButton.Button.Click += new EventHandler(this.ImportButton_Click);
        this.CancelButton.Button.Click += new EventHandler(this.CancelButton_Click);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        this.Authorize(this.GetAuthorizedRoles());
    }

    public virtual void ImportButton_Click(object sender, EventArgs args)
    {
        try
        {
            DbUtils.StartTransaction();
            // The check is inside the try, so a missing file reaches the catch and its localized
            // message goes into ImportMessage.
            if (!this.InputFile.HasFile)
            {
                throw new Exception(this.GetResourceValue("Import:FileError", "testing"));
            }
            PrimaryKeyTable table = SharedPageTables.GetTable(this.Decrypt(this.Request.QueryString["TableName"]));
            // The whole upload is read as UTF-8 into one string before parsing.
            string text = new StreamReader(this.InputFile.PostedFile.InputStream, Encoding.UTF8).ReadToEnd();
            Import(table, text);
            // Commit comes only after every row is saved; an exception from any row skips it, and
            // the catch calls RollBackTransaction.
            this.CommitTransaction(sender);
            this.ImportMessage.Text = this.GetResourceValue("Import:Success", "testing");
            this.CloseWindow(true);
        }
        catch (Exception ex)
        {
            this.RollBackTransaction(sender);
            this.ErrorOnPage = true;
            // The message is HTML-encoded before going into the label, since exception text can
            // carry characters from the file.
            this.ImportMessage.Text = HttpUtility.HtmlEncode(ex.Message);
        }
        finally
        {
            DbUtils.EndTransaction();
        }
    }

    public virtual void CancelButton_Click(object sender, EventArgs args)
    {
        this.CloseWindow(false);
    }

    // Saves one new record per data row; columns the table does not know and read-only
    // (system generated) columns are skipped. Returns the number of records added.
    public static int Import(PrimaryKeyTable table, string text)
    {
        // Empty text, or text of only line breaks, yields no rows and nothing is saved.
        ArrayList rows = ParseCsv(text);
        if (rows.Count == 0)
        {
            return 0;
        }
        string[] header = (string[])rows[0];
        BaseColumn[] columns = new BaseColumn[header.Length];
        for (int i = 0; i < header.Length; i++)
        {
            // A header is matched by any column name first, then by Name ignoring case; with
            // several case-insensitive matches the last in Columns wins because the loop does not
            // stop.
            BaseColumn col = table.TableDefinition.ColumnList.GetByAnyName(header[i].Trim());
            if (col == null)
            {
                foreach (BaseColumn c in table.TableDefinition.Columns)
                {
                    if (string.Equals(c.Name, header[i].Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        col = c;
                    }
                }
            }
            // Unknown and read-only columns become null slots so positions still line up with data
            // rows; header "Title,Id" with Id read-only maps to [Title, null], and row "Fix
            // login,7" sets only Title.
            columns[i] = col != null && !col.IsValuesReadOnly ? col : null;
        }
        int count = 0;
        for (int r = 1; r < rows.Count; r++)
        {
            string[] values = (string[])rows[r];
            BaseRecord rec = (BaseRecord)table.CreateRecord();
            // Values past the header are ignored, a short row leaves later columns unset, and
            // empty values are not parsed, so the record keeps its defaults there.
            for (int i = 0; i < columns.Length && i < values.Length; i++)
            {
                if (columns[i] != null && values[i].Length > 0)
                {
                    rec.Parse(values[i], columns[i]);
                }
            }
            // Every data row is saved, even one whose values were all skipped, so count equals the
            // number of rows after the header.
            rec.Save();
            count++;
        }
        return count;
    }

    // Rows of comma-separated fields; a field in double quotes may hold commas, line breaks and
    // doubled quotes. Empty lines are skipped.
    public static ArrayList ParseCsv(string text)
    {
        ArrayList rows = new ArrayList();
        ArrayList fields = new ArrayList();
        StringBuilder field = new StringBuilder();
        // quoted holds between an opening and closing double quote; any records that the line has
        // started a field by a comma or quote, so a line holding only "" still yields a row with
        // one empty field.
        bool quoted = false;
        bool any = false;
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (quoted)
            {
                // Inside quotes a doubled quote adds one quote and skips the second; a lone quote
                // ends quoting, and later characters join the same field, so a,"b,""c""" parses to
                // a and b,"c".
                if (ch == '"' && i + 1 < text.Length && text[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else if (ch == '"')
                {
                    quoted = false;
                }
                else
                {
                    field.Append(ch);
                }
            }
            else if (ch == '"')
            {
                quoted = true;
                any = true;
            }
            else if (ch == ',')
            {
                // A comma outside quotes ends the field; any is set so a trailing comma still
                // yields a final empty field.
                fields.Add(field.ToString());
                field.Length = 0;
                any = true;
            }
            else if (ch == '\n' || ch == '\r')
            {
                // CR and LF each end a row, so in a CRLF pair the LF meets an empty line and is
                // dropped, as blank lines are.
                if (any || field.Length > 0)
                {
                    fields.Add(field.ToString());
                    rows.Add((string[])fields.ToArray(typeof(string)));
                }
                fields.Clear();
                field.Length = 0;
                any = false;
            }
            else
            {
                field.Append(ch);
            }
        }
        // The last row is added without a closing line break; an unclosed quote puts the rest of
        // the text into its final field.
        if (any || field.Length > 0)
        {
            fields.Add(field.ToString());
            rows.Add((string[])fields.ToArray(typeof(string)));
        }
        return rows;
    }
}

// Web Page: LargeListSelector (Shared/LargeListSelector.aspx?Table=&Field=&DisplayField=&Target=), opened
// by the FvLlsHyperLink next to a foreign-key dropdown: lists the values of Field in Table, shown by
// DisplayField and narrowed by the search box; picking one selects it in the opener's dropdown Target
// and closes the popup.
public class LargeListSelector
        : BaseApplicationPage, IRequiresSessionState
{
    protected TextBox SearchText;
    protected ThemeButton SearchButton;
    protected Repeater ItemsTableRepeater;

    public LargeListSelector()
    {
        this.Init += new EventHandler(this.Page_InitializeEventHandlers);
        this.Load += new EventHandler(this.Page_Load);
    }

    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
        this.SearchButton.Button.Click += new EventHandler(this.SearchButton_Click);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        // Authorization runs before any table is looked up or listed.
        this.Authorize(this.GetAuthorizedRoles());
        // Items load on the first request; postbacks reload only through the search button.
        if (!this.IsPostBack)
        {
            this.LoadData();
        }
    }

    public virtual void SearchButton_Click(object sender, EventArgs args)
    {
        this.LoadData();
    }

    // Binds the first 500 matching items; each row's ItemLink picks its value (added to the opener's list when missing).
    public void LoadData()
    {
        PrimaryKeyTable table = SharedPageTables.GetTable(this.Request.QueryString["Table"]);
        BaseColumn valueCol = table.TableDefinition.ColumnList.GetByAnyName(this.Request.QueryString["Field"]);
        BaseColumn displayCol = table.TableDefinition.ColumnList.GetByAnyName(this.Request.QueryString["DisplayField"]);
        // DisplayField is optional; without it the value column is also shown.
        if (displayCol == null)
        {
            displayCol = valueCol;
        }
        // A missing value column, or a password column in either role, stops the page, so password
        // values are never listed.
        if (valueCol == null || valueCol is PasswordColumn || displayCol is PasswordColumn)
        {
            throw new ArgumentException("Field");
        }
        string target = this.Request.QueryString["Target"];

        WhereClause wc = new WhereClause();
        if (this.SearchText.Text.Trim().Length > 0)
        {
            // The search narrows on the display column only, matching text contained anywhere in
            // it.
            wc.iAND(displayCol, BaseFilter.ComparisonOperator.Contains, this.SearchText.Text.Trim(), true, false);
        }
        OrderBy orderBy = new OrderBy(false, true);
        orderBy.Add(displayCol, OrderByItem.OrderDir.Asc);

        ArrayList items = new ArrayList();
        try
        {
            DbUtils.StartTransaction();
            // At most 500 records are read, sorted by display value ascending, and the transaction
            // is ended in finally even if the read throws.
            foreach (BaseRecord rec in table.GetRecordList(wc.GetFilter(), orderBy, BaseTable.MIN_PAGE_NUMBER, 500))
            {
                // Each ListItem pairs the formatted display text with the raw value as a string,
                // which the script later puts into the dropdown.
                items.Add(new ListItem(rec.Format(displayCol), rec.GetValue(valueCol).ToString()));
            }
        }
        finally
        {
            DbUtils.EndTransaction();
        }

        this.ItemsTableRepeater.DataSource = items;
        this.ItemsTableRepeater.DataBind();
        // Repeater item i was created from items[i], so each link belongs to its list entry.
        for (int i = 0; i < items.Count; i++)
        {
            ListItem item = (ListItem)items[i];
            HyperLink link = (HyperLink)this.ItemsTableRepeater.Items[i].FindControl("ItemLink");
            // The link text is HTML-encoded, and every piece put into the script is
            // JavaScript-string-encoded, so quotes in values cannot end the string literals.
            link.Text = HttpUtility.HtmlEncode(item.Text);
            link.NavigateUrl = "javascript:void(0)";
            // The script sets the opener element's value; if the dropdown has no option with that
            // value the assignment does not take, so it appends a new selected option, then closes
            // the popup, and return false keeps the link from navigating.
            link.Attributes["onclick"] = "var d = window.opener && window.opener.document.getElementById('" +
                HttpUtility.JavaScriptStringEncode(target) + "'); if (d) { d.value = '" +
                HttpUtility.JavaScriptStringEncode(item.Value) + "'; } if (d && d.value != '" + HttpUtility.JavaScriptStringEncode(item.Value) +
                "') { d.options[d.options.length] = new Option('" + HttpUtility.JavaScriptStringEncode(item.Text) + "', '" +
                HttpUtility.JavaScriptStringEncode(item.Value) + "', true, true); } window.close(); return false;";
        }
    }
}

}
