using System;
using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace buglog.UI
{
  /// <summary>
  /// The field page (Shared/ExportFieldValue.aspx?Table=&amp;Field=&amp;Record=) that the pages'
  /// GetImage web method links to: it sends one field of one record, an image column as its
  /// bytes, any other column as text. Table is the table class name the pages give
  /// ("buglog.Business.BugsTraceTable, App_Code"), Field the column name, Record the record id.
  /// </summary>
  public class ExportFieldValue : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
  {
    public ExportFieldValue()
    {
      this.Load += new EventHandler(this.Page_Load);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
      this.Authorize(this.GetAuthorizedRoles());

      PrimaryKeyTable table = this.GetTable();
      BaseColumn col = table.TableDefinition.ColumnList.GetByAnyName(this.Request.QueryString["Field"]);
      BaseRecord rec;
      try
      {
        DbUtils.StartTransaction();
        rec = (BaseRecord)table.GetRecordData(this.Request.QueryString["Record"], false);
      }
      finally
      {
        DbUtils.EndTransaction();
      }

      this.Response.Clear();
      if (col is ImageColumn)
      {
        ColumnValue value = rec.GetValue(col);
        this.Response.ContentType = "application/octet-stream";
        this.Response.BinaryWrite(value.IsNull ? new byte[0] : value.ToBinary());
      }
      else
      {
        this.Response.ContentType = "text/html";
        this.Response.Write(NetUtils.EncodeStringForHtmlDisplay(rec.Format(col)));
      }
      this.Response.Flush();
      this.Response.SuppressContent = true;
      this.Context.ApplicationInstance.CompleteRequest();
    }

    /// <summary>
    /// The table the field comes from: the Instance of the buglog.Business class that Table names.
    /// </summary>
    protected virtual PrimaryKeyTable GetTable()
    {
      string tableName = this.Request.QueryString["Table"];
      Type type = tableName == null ? null : Type.GetType(tableName.Split(',')[0].Trim());
      if (type == null)
      {
        throw new Exception(this.GetResourceValue("Err:UrlParamMissing", "buglog").Replace("{URL}", "Table"));
      }
      return (PrimaryKeyTable)type.GetField("Instance").GetValue(null);
    }
  }
}
