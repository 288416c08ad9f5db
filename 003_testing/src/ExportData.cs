/*
 * Builds the whole export in a StringBuilder and sends it with a single write. ForEachRecord
 * fetches the matching records one batch at a time with the where clause's filter and the order,
 * and each export method appends one line or row per record through it. CSV takes the
 * constructor's columns, or every table column when none were given; Excel takes only the columns
 * added with AddColumn. Send replaces whatever the response held and ends the request.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using BaseClasses.Data;

namespace testing
{
    /// <summary>
    /// Writes the records of a table that match a where clause, in the given order, to the
    /// response as an attachment: CSV (the columns given to the constructor) or an Excel
    /// (XML spreadsheet) workbook (the columns added with AddColumn, with their formats).
    /// </summary>
    public class ExportData
    {
        /// <summary>
        /// Example: 1,200 matches are fetched as 500, 500 and 200, and the short last batch ends
        /// the loop; with exactly 1,000, a third query returns none and ends it.
        /// </summary>
        private const int BATCH_SIZE = 500;

        PrimaryKeyTable _table;
        WhereClause _whereClause;
        OrderBy _orderBy;
        ArrayList _columns = new ArrayList();
        ArrayList _excelColumns = new ArrayList();

        public ExportData(PrimaryKeyTable table, WhereClause wc, OrderBy orderBy)
        {
            _table = table;
            _whereClause = wc;
            _orderBy = orderBy;
        }

        /// <summary>
        /// The column list may end with a null, which ends it.
        /// </summary>
        public ExportData(PrimaryKeyTable table, WhereClause wc, OrderBy orderBy, BaseColumn[] columns)
            : this(table, wc, orderBy)
        {
            // Example: {Title, Status, null, Id} keeps Title and Status; Id after the null is
            // dropped.
            foreach (BaseColumn col in columns)
            {
                if (col == null)
                {
                    break;
                }
                _columns.Add(col);
            }
        }

        public void AddColumn(ExcelColumn col)
        {
            _excelColumns.Add(col);
        }

        /// <summary>
        /// Calls write for every matching record, fetching them in batches.
        /// </summary>
        private void ForEachRecord(Action<BaseRecord> write)
        {
            // A null where clause gives a null filter, which is passed on to GetRecordList as is.
            BaseFilter filter = _whereClause == null ? null : _whereClause.GetFilter();
            for (int pageIndex = 0; ; pageIndex++)
            {
                // pageIndex counts batches, so each call asks for the next BATCH_SIZE records.
                ArrayList records = _table.GetRecordList(filter, _orderBy, pageIndex, BATCH_SIZE);
                foreach (BaseRecord rec in records)
                {
                    write(rec);
                }
                if (records.Count < BATCH_SIZE)
                {
                    break;
                }
            }
        }

        public void ExportToCSV(HttpResponse response)
        {
            StringBuilder sb = new StringBuilder();
            ArrayList columns = _columns;
            if (columns.Count == 0)
            {
                // No columns from the constructor means every column of the table definition, in
                // its order.
                columns = new ArrayList(_table.TableDefinition.Columns);
            }
            // One array is reused for the header and every row; each pass overwrites all of its
            // entries.
            string[] cells = new string[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                // The header row holds the column Names, quoted by CsvField where needed.
                cells[i] = CsvField(((BaseColumn)columns[i]).Name);
            }
            sb.Append(string.Join(",", cells)).Append("\r\n");
            ForEachRecord(delegate(BaseRecord rec)
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    // Values are written as the record formats them for display, not as raw
                    // values.
                    cells[i] = CsvField(rec.Format((BaseColumn)columns[i]));
                }
                sb.Append(string.Join(",", cells)).Append("\r\n");
            });
            Send(response, "text/csv", ".csv", sb.ToString());
        }

        public void ExportToExcel(HttpResponse response)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\"?>\r\n<?mso-application progid=\"Excel.Sheet\"?>\r\n");
            sb.Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">");
            sb.Append("<Styles><Style ss:ID=\"Default\"/><Style ss:ID=\"Header\"><Font ss:Bold=\"1\"/></Style>");
            sb.Append("<Style ss:ID=\"Short Date\"><NumberFormat ss:Format=\"Short Date\"/></Style>");
            sb.Append("<Style ss:ID=\"0\"><NumberFormat ss:Format=\"0\"/></Style></Styles>");
            // The sheet is named after the table's class; HtmlEncode escapes characters that would
            // break the XML.
            sb.Append("<Worksheet ss:Name=\"").Append(HttpUtility.HtmlEncode(_table.GetType().Name)).Append("\"><Table><Row>");
            foreach (ExcelColumn col in _excelColumns)
            {
                sb.Append("<Cell ss:StyleID=\"Header\"><Data ss:Type=\"String\">").Append(HttpUtility.HtmlEncode(col.DisplayColumn.Name)).Append("</Data></Cell>");
            }
            sb.Append("</Row>");
            // Cells follow _excelColumns, in the same order as the header cells.
            ForEachRecord(delegate(BaseRecord rec)
            {
                sb.Append("<Row>");
                foreach (ExcelColumn col in _excelColumns)
                {
                    sb.Append(ExcelCell(rec, col));
                }
                sb.Append("</Row>");
            });
            sb.Append("</Table></Worksheet></Workbook>");
            Send(response, "application/vnd.ms-excel", ".xls", sb.ToString());
        }

        /// <summary>
        /// A cell typed by the column's format: "0" as a number, "Short Date" as a date, else text.
        /// Empty values give an empty cell.
        /// </summary>
        private static string ExcelCell(BaseRecord rec, ExcelColumn col)
        {
            ColumnValue value = rec.GetValue(col.DisplayColumn);
            if (value == null || value.IsNull)
            {
                return "<Cell/>";
            }
            // Only the formats "0" and "Short Date" have styles in the workbook; any other format
            // uses Default.
            string style = col.DisplayFormat == "0" || col.DisplayFormat == "Short Date" ? col.DisplayFormat : "Default";
            string type = "String";
            string text = rec.Format(col.DisplayColumn);
            decimal number;
            // NumberStyles.Any with the invariant culture accepts thousands separators, so "1,234"
            // becomes the Number 1234; if parsing fails, the cell stays String with the formatted
            // text, still under style "0".
            if (style == "0" && decimal.TryParse(value.ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out number))
            {
                type = "Number";
                text = number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (style == "Short Date")
            {
                type = "DateTime";
                // Dates are written in the sortable ISO form that spreadsheet DateTime data takes,
                // whatever the display format.
                text = value.ToDateTime().ToString("yyyy-MM-ddTHH:mm:ss");
            }
            return "<Cell ss:StyleID=\"" + style + "\"><Data ss:Type=\"" + type + "\">" + HttpUtility.HtmlEncode(text) + "</Data></Cell>";
        }

        private static string CsvField(string value)
        {
            // Null becomes an empty field.
            if (value == null)
            {
                return "";
            }
            // Only commas, quotes and line breaks force quoting; inner quotes are doubled, so a"b
            // becomes "a""b" with the outer quotes added.
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
            {
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }
            return value;
        }

        private void Send(HttpResponse response, string contentType, string extension, string content)
        {
            response.Clear();
            response.ContentType = contentType;
            // UTF-8, so that non-ASCII text is written intact.
            response.ContentEncoding = Encoding.UTF8;
            // The file is named after the table class with "Table" removed, e.g. a class named
            // TaskTable gives Task.csv.
            response.AddHeader("Content-Disposition", "attachment; filename=" + _table.GetType().Name.Replace("Table", "") + extension);
            response.Write(content);
            // The file is the whole response: what the page renders afterwards is not sent.
            response.Flush();
            response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
    }
}
