/*
 * Uploads a CSV file and adds each data row as a new record of the table named by the encrypted
 * TableName parameter. Init attaches the Import and Cancel handlers and Load checks roles; on
 * postback the button's Click handler runs after both. The import runs in one transaction: the
 * upload is written to a temp file, CsvParser reads it, and ImportRows maps the header to columns
 * and saves the rows, so any exception rolls back every row and is shown as an alert. The parser,
 * temp file and transaction are released in finally.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace velnelio.UI
{
#region "Class SelectFileToImport"

/// <summary>
/// Imports a CSV file into a table (../Shared/SelectFileToImport.aspx?TableName=Task|TestCases|BugsSummary,
/// opened by the Import buttons). The first row names the columns, by their display names as the CSV
/// export writes them or by their database names; every other row becomes a new record. Key and
/// read-only columns are not imported.
/// </summary>
public class SelectFileToImport : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.Literal PageTitle;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected BaseClasses.Web.UI.WebControls.ScrollCoordinates ScrollCoordinates;
    protected BaseClasses.Web.UI.WebControls.BasePageSettings PageSettings;
    protected System.Web.UI.ScriptManager scriptManager1;
    protected Header PageHeader;
    protected Menu MenuV;
    protected System.Web.UI.WebControls.FileUpload InputFile;
    protected ThemeButton ImportButton;
    protected ThemeButton CancelButton;
    protected System.Web.UI.WebControls.Label ImportMessage;
    protected Footer PageFooter;
    protected Sample.Web.UI.Compatibility.ValidationSummary ValidationSummary1;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Body1;

    public SelectFileToImport()
    {
        // Handlers attached in Init are in place before ASP.NET raises the button's Click event,
        // which comes after Load.
        this.Init += new System.EventHandler(this.Page_InitializeEventHandlers);
        this.Load += new System.EventHandler(this.Page_Load);
    }

    protected virtual void Page_InitializeEventHandlers(object sender, EventArgs e)
    {
        this.ImportButton.Button.Click += new System.EventHandler(this.ImportButton_Click);
        this.CancelButton.Button.Click += new System.EventHandler(this.CancelButton_Click);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        this.Authorize(this.GetAuthorizedRoles());
        if (!this.IsPostBack) {
            this.ValidationSummary1.HeaderText = this.GetResourceValue("ValidationSummaryHeaderText", "velnelio");
        }
    }

    /// <summary>
    /// The table named by the TableName parameter (velnelio.Business.&lt;TableName&gt;Table).
    /// </summary>
    protected PrimaryKeyTable GetImportTable()
    {
        // The import buttons send the name encrypted (EncryptUrlParameter).
        PrimaryKeyTable table = FindTable(this.Decrypt(this.Request.QueryString["TableName"]));
        // A null table gives an exception whose resource text has {URL} replaced by the parameter
        // name.
        if (table == null) {
            throw new Exception(this.GetResourceValue("Err:UrlParamMissing", "velnelio").Replace("{URL}", "TableName"));
        }
        return table;
    }

    /// <summary>
    /// Reads the rows of parser into new records of table and saves them; returns how many.
    /// </summary>
    public static int ImportRows(PrimaryKeyTable table, Parser parser)
    {
        string[] header = parser.GetNextRow();
        if (header == null) {
            return 0;
        }
        // Same length as header so columns[i] lines up with row[i]; it stays null for an unknown
        // or read-only column, and that field is skipped in every row. Example: header
        // "Title,Id,Foo" with Id read-only and Foo unknown gives [Title, null, null].
        BaseColumn[] columns = new BaseColumn[header.Length];
        for (int i = 0; i < header.Length; i++) {
            BaseColumn col = table.TableDefinition.ColumnList.GetByAnyName(header[i].Trim());
            if (col != null && !col.IsValuesReadOnly) {
                columns[i] = col;
            }
        }
        int count = 0;
        string[] row;
        while ((row = parser.GetNextRow()) != null) {
            BaseRecord rec = (BaseRecord)table.CreateRecord();
            // Both bounds are checked: a row shorter than the header leaves its last columns
            // unset, and fields past the header are ignored.
            for (int i = 0; i < columns.Length && i < row.Length; i++) {
                // Empty fields are not parsed, so the new record keeps its default for that
                // column.
                if (columns[i] != null && row[i].Length > 0) {
                    rec.Parse(row[i], columns[i]);
                }
            }
            // Saved row by row inside the caller's transaction; a failing Parse or Save ends the
            // loop by throwing.
            rec.Save();
            count++;
        }
        return count;
    }

    public virtual void ImportButton_Click(object sender, EventArgs args)
    {
        if (this.IsPageRefresh) {
            return;
        }
        string fileName = null;
        CsvParser parser = null;
        try {
            DbUtils.StartTransaction();
            PrimaryKeyTable table = this.GetImportTable();
            if (!this.InputFile.HasFile) {
                throw new Exception("Choose the CSV file to import.");
            }
            // GetTempFileName creates an empty, uniquely named file that SaveAs overwrites;
            // finally deletes it.
            fileName = Path.GetTempFileName();
            this.InputFile.SaveAs(fileName);
            parser = new CsvParser(fileName);
            int count = ImportRows(table, parser);
            this.CommitTransaction(sender);
            this.ImportMessage.Text = HttpUtility.HtmlEncode(count.ToString() + " record(s) imported.");
        }
        catch (Exception ex) {
            // Rolling back undoes the rows already saved, so a failure on row 50 leaves none of
            // the first 49.
            this.RollBackTransaction(sender);
            this.ErrorOnPage = true;
            MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
        }
        finally {
            if (parser != null) {
                // The parser is closed before the delete so that the file is released first.
                parser.Close();
            }
            if (fileName != null) {
                File.Delete(fileName);
            }
            DbUtils.EndTransaction();
        }
    }

    public virtual void CancelButton_Click(object sender, EventArgs args)
    {
        this.ShouldSaveControlsToSession = true;
        this.RedirectBack();
    }
}

#endregion
}
