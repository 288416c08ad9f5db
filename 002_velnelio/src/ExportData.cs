using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Web;

using BaseClasses.Data;
using BaseClasses.Utils;
using CarlosAg.ExcelXmlWriter;

namespace velnelio
{
    /// <summary>
    /// Exports the records of a table that match a where clause, in the given order, as a CSV file
    /// (the columns given to the constructor) or as an Excel workbook (the columns added with
    /// AddColumn, each with its display format), sent to the browser as an attachment.
    /// </summary>
    public class ExportData
    {
        private PrimaryKeyTable _table;
        private WhereClause _where;
        private OrderBy _orderBy;
        private ArrayList _columns = new ArrayList();
        private ArrayList _excelColumns = new ArrayList();

        public ExportData(PrimaryKeyTable table, WhereClause where, OrderBy orderBy)
        {
            _table = table;
            _where = where;
            _orderBy = orderBy;
        }

        /// <summary>
        /// columns lists the CSV columns; a null entry (the callers end the list with one) is skipped.
        /// </summary>
        public ExportData(PrimaryKeyTable table, WhereClause where, OrderBy orderBy, BaseColumn[] columns) : this(table, where, orderBy)
        {
            if (columns != null) {
                foreach (BaseColumn col in columns) {
                    if (col != null) {
                        _columns.Add(col);
                    }
                }
            }
        }

        public void AddColumn(ExcelColumn col)
        {
            if (col != null && col.DisplayColumn != null) {
                _excelColumns.Add(col);
            }
        }

        private ArrayList GetRecords()
        {
            BaseFilter filter = _where == null ? null : _where.GetFilter();
            return _table.GetRecordList(filter, _orderBy, BaseTable.MIN_PAGE_NUMBER, BaseTable.MAX_BATCH_SIZE);
        }

        private string FileName(string extension)
        {
            string name = _table.GetType().Name;
            if (name.EndsWith("Table")) {
                name = name.Substring(0, name.Length - "Table".Length);
            }
            return name + extension;
        }

        /// <summary>
        /// A header row of the column names, then one row per record of the formatted values.
        /// </summary>
        public void ExportToCSV(HttpResponse response)
        {
            StringBuilder csv = new StringBuilder();
            ArrayList line = new ArrayList();
            foreach (BaseColumn col in _columns) {
                line.Add(CsvField(col.Name));
            }
            csv.Append(String.Join(",", (string[])line.ToArray(typeof(string)))).Append("\r\n");
            foreach (BaseRecord rec in GetRecords()) {
                line.Clear();
                foreach (BaseColumn col in _columns) {
                    line.Add(CsvField(rec.Format(col)));
                }
                csv.Append(String.Join(",", (string[])line.ToArray(typeof(string)))).Append("\r\n");
            }
            Send(response, FileName(".csv"), Encoding.UTF8.GetBytes(csv.ToString()));
        }

        /// <summary>
        /// Quotes a field that holds a comma, a quote or a line break; quotes inside are doubled.
        /// </summary>
        public static string CsvField(string value)
        {
            if (value == null) {
                return "";
            }
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0) {
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }
            return value;
        }

        /// <summary>
        /// A workbook with one sheet: a bold header row of the column names, then one row per record.
        /// Number and date columns are written as numbers and dates in their display format ("0",
        /// "Short Date", ...; "Default" keeps Excel's own), other columns (and foreign keys, as the
        /// linked record's name) as their formatted text.
        /// </summary>
        public void ExportToExcel(HttpResponse response)
        {
            Workbook book = new Workbook();
            WorksheetStyle header = book.Styles.Add("Header");
            header.Bold = true;
            for (int i = 0; i < _excelColumns.Count; i++) {
                string format = ((ExcelColumn)_excelColumns[i]).DisplayFormat;
                WorksheetStyle style = book.Styles.Add("Column" + i.ToString());
                if (format != null && format.Length > 0 && format != "Default") {
                    style.NumberFormat = format;
                }
            }
            Worksheet sheet = book.Worksheets.Add(FileName(""));
            WorksheetRow headerRow = sheet.Rows.Add();
            foreach (ExcelColumn col in _excelColumns) {
                headerRow.Cells.Add(col.DisplayColumn.Name, DataType.String, "Header");
            }
            foreach (BaseRecord rec in GetRecords()) {
                WorksheetRow row = sheet.Rows.Add();
                for (int i = 0; i < _excelColumns.Count; i++) {
                    BaseColumn col = ((ExcelColumn)_excelColumns[i]).DisplayColumn;
                    ColumnValue value = rec.GetValue(col);
                    string styleId = "Column" + i.ToString();
                    if (value.IsNull) {
                        row.Cells.Add("", DataType.String, styleId);
                    } else if (col is NumberColumn && col.ForeignKeyName == null) {
                        row.Cells.Add(Decimal.Parse(value.ToString(), CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture), DataType.Number, styleId);
                    } else if (col is DateColumn) {
                        row.Cells.Add(value.ToDateTime().ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture), DataType.DateTime, styleId);
                    } else {
                        row.Cells.Add(rec.Format(col), DataType.String, styleId);
                    }
                }
            }
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            book.Save(stream);
            Send(response, FileName(".xls"), stream.ToArray());
        }

        private static void Send(HttpResponse response, string fileName, byte[] data)
        {
            NetUtils.WriteResponseBinaryAttachment(response, fileName, data, 0, true);
        }
    }
}
