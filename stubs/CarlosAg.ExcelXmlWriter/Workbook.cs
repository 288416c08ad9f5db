// Stand-in for the outside library CarlosAg.ExcelXmlWriter, which the Excel export buttons go through
// (the parts' ExportData.ExportToExcel). A plain workbook model - workbook, styles, worksheets, rows,
// cells - that Save writes as a real SpreadsheetML 2003 XML workbook (the .xls that Excel and
// LibreOffice open), one Row element per row and one Cell per cell, in the order they were added.
// Cell text is written as given: a Number cell takes invariant digits ("12.5"), a DateTime cell the
// ISO form "yyyy-MM-ddTHH:mm:ss"; an empty cell is written without data.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace CarlosAg.ExcelXmlWriter
{
    public enum DataType
    {
        String,
        Number,
        DateTime,
        Boolean
    }

    public class Workbook
    {
        const string SpreadsheetNamespace = "urn:schemas-microsoft-com:office:spreadsheet";

        WorksheetStyleCollection _styles = new WorksheetStyleCollection();
        WorksheetCollection _worksheets = new WorksheetCollection();

        public WorksheetStyleCollection Styles
        {
            get
            {
                return _styles;
            }
        }

        public WorksheetCollection Worksheets
        {
            get
            {
                return _worksheets;
            }
        }

        /// <summary>
        /// Writes the workbook to the stream, which is left open (e.g. Response.OutputStream).
        /// </summary>
        public void Save(Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            settings.CloseOutput = false;
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement("", "Workbook", SpreadsheetNamespace);
                w.WriteAttributeString("xmlns", "ss", null, SpreadsheetNamespace);

                if (_styles.Count > 0)
                {
                    w.WriteStartElement("", "Styles", SpreadsheetNamespace);
                    foreach (WorksheetStyle style in _styles)
                    {
                        w.WriteStartElement("", "Style", SpreadsheetNamespace);
                        w.WriteAttributeString("ss", "ID", SpreadsheetNamespace, style.ID);
                        if (style.Bold)
                        {
                            w.WriteStartElement("", "Font", SpreadsheetNamespace);
                            w.WriteAttributeString("ss", "Bold", SpreadsheetNamespace, "1");
                            w.WriteEndElement();
                        }
                        if (!string.IsNullOrEmpty(style.NumberFormat))
                        {
                            w.WriteStartElement("", "NumberFormat", SpreadsheetNamespace);
                            w.WriteAttributeString("ss", "Format", SpreadsheetNamespace, style.NumberFormat);
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }

                foreach (Worksheet sheet in _worksheets)
                {
                    w.WriteStartElement("", "Worksheet", SpreadsheetNamespace);
                    w.WriteAttributeString("ss", "Name", SpreadsheetNamespace, sheet.Name);
                    w.WriteStartElement("", "Table", SpreadsheetNamespace);
                    foreach (WorksheetRow row in sheet.Rows)
                    {
                        w.WriteStartElement("", "Row", SpreadsheetNamespace);
                        foreach (WorksheetCell cell in row.Cells)
                        {
                            w.WriteStartElement("", "Cell", SpreadsheetNamespace);
                            if (!string.IsNullOrEmpty(cell.StyleID))
                                w.WriteAttributeString("ss", "StyleID", SpreadsheetNamespace, cell.StyleID);
                            if (!string.IsNullOrEmpty(cell.Text))
                            {
                                w.WriteStartElement("", "Data", SpreadsheetNamespace);
                                w.WriteAttributeString("ss", "Type", SpreadsheetNamespace, cell.Type.ToString());
                                w.WriteString(cell.Text);
                                w.WriteEndElement();
                            }
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                    w.WriteEndElement();
                }

                w.WriteEndElement();
                w.WriteEndDocument();
            }
        }
    }

    public class WorksheetStyle
    {
        public WorksheetStyle(string id)
        {
            ID = id;
        }

        public string ID { get; set; }

        /// <summary>
        /// In this stub Bold is a property of the style itself. In CarlosAg.ExcelXmlWriter it is
        /// set through the style's Font, as style.Font.Bold.
        /// </summary>
        public bool Bold { get; set; }

        /// <summary>
        /// An Excel number format such as "0", "Short Date" or "#,##0.00"; none when empty.
        /// </summary>
        public string NumberFormat { get; set; }
    }

    public class WorksheetStyleCollection : List<WorksheetStyle>
    {
        public WorksheetStyle Add(string id)
        {
            WorksheetStyle style = new WorksheetStyle(id);
            Add(style);
            return style;
        }
    }

    public class Worksheet
    {
        WorksheetRowCollection _rows = new WorksheetRowCollection();

        public Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>
        /// In this stub the rows hang straight off the worksheet. In CarlosAg.ExcelXmlWriter they
        /// are reached through the worksheet's Table, as sheet.Table.Rows.
        /// </summary>
        public WorksheetRowCollection Rows
        {
            get
            {
                return _rows;
            }
        }
    }

    public class WorksheetCollection : List<Worksheet>
    {
        public Worksheet Add(string name)
        {
            Worksheet sheet = new Worksheet(name);
            Add(sheet);
            return sheet;
        }
    }

    public class WorksheetRow
    {
        WorksheetCellCollection _cells = new WorksheetCellCollection();

        public WorksheetCellCollection Cells
        {
            get
            {
                return _cells;
            }
        }
    }

    public class WorksheetRowCollection : List<WorksheetRow>
    {
        public WorksheetRow Add()
        {
            WorksheetRow row = new WorksheetRow();
            Add(row);
            return row;
        }
    }

    public class WorksheetCell
    {
        public WorksheetCell(string text, DataType type, string styleID)
        {
            Text = text;
            Type = type;
            StyleID = styleID;
        }

        /// <summary>
        /// In this stub the cell holds Text and Type itself. In CarlosAg.ExcelXmlWriter they belong
        /// to the cell's Data object, as cell.Data.Text and cell.Data.Type.
        /// </summary>
        public string Text { get; set; }

        public DataType Type { get; set; }

        public string StyleID { get; set; }
    }

    public class WorksheetCellCollection : List<WorksheetCell>
    {
        public WorksheetCell Add(string text)
        {
            return Add(text, DataType.String, null);
        }

        public WorksheetCell Add(string text, DataType type, string styleID)
        {
            WorksheetCell cell = new WorksheetCell(text, type, styleID);
            Add(cell);
            return cell;
        }
    }
}
