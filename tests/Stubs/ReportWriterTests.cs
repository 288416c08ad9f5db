using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using ReportTools.ReportCreator;
using ReportTools.Shared;
using Xunit;

namespace Tests.Stubs
{
    public class ReportWriterTests
    {
        static void Fill(TabularReport report, int rows)
        {
            report.Title = "Roles";
            report.Page = "Page";
            report.AddColumn("Role", ReportEnum.Align.Left, "${Role}", ReportEnum.Align.Left, 20);
            report.AddColumn("User", ReportEnum.Align.NotSet, "${User}", ReportEnum.Align.Right, 20);
            for (int i = 1; i <= rows; i++)
            {
                report.AddData("${User}", "más (" + i + ")", ReportEnum.Align.Right);
                report.AddData("${Role}", "Admin " + i, ReportEnum.Align.Left, 100);
                report.WriteRow();
            }
        }

        [Fact]
        public void PdfIsAWellFormedFileWithTheRowsInColumnOrderOverPages()
        {
            PDFReport report = new PDFReport();
            Fill(report, 60);

            report.Close();

            string pdf = Encoding.GetEncoding(28591).GetString(report.ReportInByteArray);
            Assert.StartsWith("%PDF-1.4", pdf);
            int xref = int.Parse(Regex.Match(pdf, @"startxref\n(\d+)\n%%EOF\n$").Groups[1].Value);
            Assert.Equal("xref", pdf.Substring(xref, 4));
            MatchCollection offsets = Regex.Matches(pdf.Substring(xref), @"(\d{10}) 00000 n ");
            for (int i = 0; i < offsets.Count; i++)
                Assert.StartsWith((i + 1) + " 0 obj", pdf.Substring(int.Parse(offsets[i].Groups[1].Value)));
            Assert.Contains("/Count 2 ", pdf);
            List<string> texts = new List<string>();
            foreach (Match m in Regex.Matches(pdf, @"\(((?:\\.|[^\\)])*)\) Tj"))
                texts.Add(Regex.Replace(m.Groups[1].Value, @"\\(.)", "$1"));
            Assert.Equal(2, texts.FindAll(t => t == "Role").Count);
            int at = 0;
            for (int i = 1; i <= 60; i++)
            {
                at = texts.IndexOf("Admin " + i, at);
                Assert.True(at >= 0, "row " + i);
                Assert.Equal("m\u00E1s (" + i + ")", texts[at + 1]);
            }
        }

        [Fact]
        public void WordDocumentIsRtfWithAHeaderRowAndOneTableRowPerRecord()
        {
            WordReport report = new WordReport();
            Fill(report, 2);

            report.save();

            string rtf = Encoding.ASCII.GetString(report.ReportInByteArray);
            Assert.StartsWith(@"{\rtf1", rtf);
            Assert.Equal(0, Regex.Replace(rtf, @"\\[\\{}]", "").Split('{').Length - Regex.Replace(rtf, @"\\[\\{}]", "").Split('}').Length);
            string[] rows = rtf.Split(new[] { @"\row" }, System.StringSplitOptions.None);
            Assert.Equal(4, rows.Length);
            Assert.Contains(@"\trhdr", rows[0]);
            Assert.Equal("Role|User", string.Join("|", Cells(rows[0])));
            Assert.Equal("Admin 2|m\u00E1s (2)", string.Join("|", Cells(rows[2])));
            Assert.Contains(@"\qr", rows[2]);
        }

        [Fact]
        public void AddDataCutsTheValueToItsMaximumLength()
        {
            WordReport report = new WordReport();
            report.AddColumn("Note", ReportEnum.Align.Left, "${Note}", ReportEnum.Align.Left, 30);
            report.AddData("${Note}", "0123456789", ReportEnum.Align.Left, 4);
            report.WriteRow();

            report.save();

            Assert.Equal(new[] { "0123" }, Cells(Encoding.ASCII.GetString(report.ReportInByteArray).Split(new[] { @"\row" }, System.StringSplitOptions.None)[1]));
        }

        static string[] Cells(string row)
        {
            MatchCollection cells = Regex.Matches(row, @"\\fs16 (.*?)\\cell");
            string[] texts = new string[cells.Count];
            for (int i = 0; i < cells.Count; i++)
                texts[i] = Regex.Replace(cells[i].Groups[1].Value, @"\\u(-?\d+)\?", m => ((char)short.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToString());
            return texts;
        }
    }
}
