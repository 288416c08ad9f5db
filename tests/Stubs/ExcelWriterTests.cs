using System.IO;
using System.Xml;
using CarlosAg.ExcelXmlWriter;
using Xunit;

namespace Tests.Stubs
{
    public class ExcelWriterTests
    {
        [Fact]
        public void SavedWorkbookIsSpreadsheetXmlHoldingTheRowsAndStyles()
        {
            Workbook book = new Workbook();
            book.Styles.Add("date").NumberFormat = "Short Date";
            WorksheetRow header = book.Worksheets.Add("bugsTrace").Rows.Add();
            header.Cells.Add("BugID");
            header.Cells.Add("Date");
            WorksheetRow row = book.Worksheets[0].Rows.Add();
            row.Cells.Add("12", DataType.Number, null);
            row.Cells.Add("2024-01-05T00:00:00", DataType.DateTime, "date");
            MemoryStream stream = new MemoryStream();

            book.Save(stream);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(System.Text.Encoding.UTF8.GetString(stream.ToArray()));
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
            Assert.Equal("bugsTrace", doc.SelectSingleNode("/ss:Workbook/ss:Worksheet/@ss:Name", ns).Value);
            XmlNodeList rows = doc.SelectNodes("/ss:Workbook/ss:Worksheet/ss:Table/ss:Row", ns);
            Assert.Equal(2, rows.Count);
            Assert.Equal("BugID|Date", string.Join("|", Texts(rows[0].SelectNodes("ss:Cell/ss:Data", ns))));
            XmlNode date = rows[1].SelectNodes("ss:Cell", ns)[1];
            Assert.Equal("DateTime", date.SelectSingleNode("ss:Data/@ss:Type", ns).Value);
            Assert.Equal("Short Date", doc.SelectSingleNode("//ss:Style[@ss:ID='" + date.Attributes["ss:StyleID"].Value + "']/ss:NumberFormat/@ss:Format", ns).Value);
        }

        static string[] Texts(XmlNodeList nodes)
        {
            string[] texts = new string[nodes.Count];
            for (int i = 0; i < nodes.Count; i++)
                texts[i] = nodes[i].InnerText;
            return texts;
        }
    }
}
