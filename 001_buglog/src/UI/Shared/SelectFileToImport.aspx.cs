using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Web.UI.WebControls;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace buglog.UI
{
  /// <summary>
  /// The import pop-up (Shared/SelectFileToImport.aspx?TableName=&lt;encrypted table name&gt;) that
  /// the Import buttons open: it adds one record of the table per line of an uploaded CSV file.
  /// The first line names the columns (by name or caption, as the CSV export writes them);
  /// read-only columns, such as the identity key, are skipped. All lines are saved in one
  /// transaction: a line that cannot be saved cancels the import.
  /// </summary>
  public class SelectFileToImport : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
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
      this.ImportButton.Button.Click += new EventHandler(this.ImportButton_Click);
      this.CancelButton.Button.Click += new EventHandler(this.CancelButton_Click);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
      this.Authorize(this.GetAuthorizedRoles());
    }

    /// <summary>
    /// The table the import goes to: buglog.Business.&lt;TableName&gt;Table.
    /// </summary>
    protected virtual PrimaryKeyTable GetTable()
    {
      string tableName = this.Decrypt(this.Request.QueryString["TableName"]);
      Type type = Type.GetType("buglog.Business." + tableName + "Table");
      if (type == null)
      {
        throw new Exception(this.GetResourceValue("Err:UrlParamMissing", "buglog").Replace("{URL}", "TableName"));
      }
      return (PrimaryKeyTable)type.GetField("Instance").GetValue(null);
    }

    public virtual void ImportButton_Click(object sender, EventArgs args)
    {
      try
      {
        DbUtils.StartTransaction();
        if (!this.IsPageRefresh)
        {
          int count = this.Import(this.GetTable(), new StreamReader(this.InputFile.PostedFile.InputStream, Encoding.UTF8));
          this.ImportMessage.Text = count.ToString() + " " + this.GetResourceValue("Txt:RecordsImported", "buglog");
        }
        this.CommitTransaction(sender);
        this.CloseWindow(true);
      }
      catch (Exception ex)
      {
        this.RollBackTransaction(sender);
        this.ErrorOnPage = true;
        MiscUtils.RegisterJScriptAlert(this, "BUTTON_CLICK_MESSAGE", ex.Message);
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

    /// <summary>
    /// Saves one new record of table per data line of the CSV text; returns how many.
    /// </summary>
    public virtual int Import(PrimaryKeyTable table, TextReader csv)
    {
      ArrayList header = ReadCsvLine(csv);
      if (header == null)
      {
        return 0;
      }
      BaseColumn[] columns = new BaseColumn[header.Count];
      for (int i = 0; i < header.Count; i++)
      {
        BaseColumn col = table.TableDefinition.ColumnList.GetByAnyName(((string)header[i]).Trim());
        columns[i] = col != null && !col.IsValuesReadOnly ? col : null;
      }

      int count = 0;
      ArrayList fields;
      while ((fields = ReadCsvLine(csv)) != null)
      {
        if (fields.Count == 1 && ((string)fields[0]).Trim().Length == 0)
        {
          continue;
        }
        BaseRecord rec = (BaseRecord)table.CreateRecord();
        for (int i = 0; i < fields.Count && i < columns.Length; i++)
        {
          if (columns[i] != null)
          {
            rec.Parse((string)fields[i], columns[i]);
          }
        }
        rec.Save();
        count++;
      }
      return count;
    }

    /// <summary>
    /// The fields of the next CSV line (comma-separated; a field in double quotes may hold commas,
    /// line breaks and doubled quotes); null at the end of the text.
    /// </summary>
    public static ArrayList ReadCsvLine(TextReader reader)
    {
      int c = reader.Peek();
      if (c < 0)
      {
        return null;
      }
      ArrayList fields = new ArrayList();
      StringBuilder field = new StringBuilder();
      bool quoted = false;
      while ((c = reader.Read()) >= 0)
      {
        char ch = (char)c;
        if (quoted)
        {
          if (ch == '"')
          {
            if (reader.Peek() == '"')
            {
              field.Append('"');
              reader.Read();
            }
            else
            {
              quoted = false;
            }
          }
          else
          {
            field.Append(ch);
          }
        }
        else if (ch == '"')
        {
          quoted = true;
        }
        else if (ch == ',')
        {
          fields.Add(field.ToString());
          field.Length = 0;
        }
        else if (ch == '\r' || ch == '\n')
        {
          if (ch == '\r' && reader.Peek() == '\n')
          {
            reader.Read();
          }
          break;
        }
        else
        {
          field.Append(ch);
        }
      }
      fields.Add(field.ToString());
      return fields;
    }
  }
}
