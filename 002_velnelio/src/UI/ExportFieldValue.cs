using System;
using System.Web;

using BaseClasses;
using BaseClasses.Data;
using BaseClasses.Utils;

namespace velnelio.UI
{
#region "Class ExportFieldValue"

/// <summary>
/// Sends the value of one field of one record, e.g. the image of a bug (../Shared/ExportFieldValue.aspx
/// ?Table=&amp;Field=&amp;Record=, each encrypted by the page that made the link): Table is the table's code
/// name (BugsSummary), Field the column, Record the record's key.
/// </summary>
public class ExportFieldValue : BaseApplicationPage, System.Web.SessionState.IRequiresSessionState
{
    public ExportFieldValue()
    {
        this.Load += new System.EventHandler(this.Page_Load);
    }

    protected virtual void Page_Load(object sender, EventArgs e)
    {
        this.Authorize(this.GetAuthorizedRoles());

        string tableName = this.Decrypt(this.Request.QueryString["Table"]);
        string fieldName = this.Decrypt(this.Request.QueryString["Field"]);
        string recordId = this.Decrypt(this.Request.QueryString["Record"]);

        PrimaryKeyTable table = FindTable(tableName);
        BaseColumn col = table == null ? null : table.TableDefinition.ColumnList.GetByAnyName(fieldName);
        if (col == null || recordId == null || recordId.Length == 0) {
            throw new HttpException(404, "The field was not found.");
        }

        BaseRecord rec = (BaseRecord)table.GetRecordData(recordId, false);
        ColumnValue value = rec.GetValue(col);
        byte[] data = value.ToBinary();
        this.Response.Clear();
        if (data != null) {
            this.Response.ContentType = ContentTypeOf(data);
            this.Response.BinaryWrite(data);
        } else {
            this.Response.ContentType = "text/plain";
            this.Response.Write(value.ToString());
        }
        this.Response.Flush();
        this.Response.SuppressContent = true;
        this.Context.ApplicationInstance.CompleteRequest();
    }

    /// <summary>
    /// The image type by the first bytes of the data (PNG, JPEG, GIF, BMP), else binary.
    /// </summary>
    public static string ContentTypeOf(byte[] data)
    {
        if (data.Length >= 4 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') {
            return "image/png";
        }
        if (data.Length >= 3 && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF) {
            return "image/jpeg";
        }
        if (data.Length >= 3 && data[0] == 'G' && data[1] == 'I' && data[2] == 'F') {
            return "image/gif";
        }
        if (data.Length >= 2 && data[0] == 'B' && data[1] == 'M') {
            return "image/bmp";
        }
        return "application/octet-stream";
    }
}

#endregion
}
