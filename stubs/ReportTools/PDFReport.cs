// Stand-in for the outside library's ReportTools.ReportCreator.PDFReport: the PDF buttons of the table
// controls fill it (see TabularReport) and send ReportInByteArray as "<Title>.pdf". Close writes a real
// PDF 1.4 file: the title and the header row on top of every page, the rows in ruled cells whose text
// wraps within the column (cut off below when one row would not fit an empty page), and "<Page> n" at
// the foot. Text uses the viewers' built-in Helvetica in the WinAnsi (Windows-1252) character set;
// a character outside that set prints as '?'.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ReportTools.Shared;

namespace ReportTools.ReportCreator
{
    public class PDFReport : TabularReport
    {
        const float FontSize = 8f;
        const float LineHeight = 10f;
        const float Padding = 3f;
        const float TitleSize = 14f;
        const float TitleHeight = 24f;

        // Helvetica advance widths (thousandths of the font size) of the characters ' ' to '~'.
        static readonly short[] AsciiWidths = {
            278, 278, 355, 556, 556, 889, 667, 191, 333, 333, 389, 584, 278, 333, 278, 278,
            556, 556, 556, 556, 556, 556, 556, 556, 556, 556, 278, 278, 584, 584, 584, 556,
            1015, 667, 667, 722, 722, 667, 611, 778, 722, 278, 500, 667, 556, 833, 722, 778,
            667, 778, 722, 667, 611, 722, 667, 944, 667, 667, 611, 278, 278, 278, 469, 556,
            333, 556, 556, 500, 556, 556, 278, 556, 556, 222, 222, 500, 222, 833, 556, 556,
            556, 556, 333, 500, 278, 556, 500, 722, 500, 500, 500, 334, 260, 334, 584 };

        // Windows-1252 characters of the codes 0x80 to 0x9F ('\0' where the code has none).
        const string WinAnsiHighCodes = "\u20AC\0\u201A\u0192\u201E\u2026\u2020\u2021\u02C6\u2030\u0160\u2039\u0152\0\u017D\0\0\u2018\u2019\u201C\u201D\u2022\u2013\u2014\u02DC\u2122\u0161\u203A\u0153\0\u017E\u0178";

        public void Close()
        {
            float pageWidth, pageHeight;
            float[] widths;
            LayOut(out pageWidth, out pageHeight, out widths);

            string[] headerTexts = new string[Columns.Count];
            ReportEnum.Align[] headerAligns = new ReportEnum.Align[Columns.Count];
            for (int i = 0; i < Columns.Count; i++)
            {
                headerTexts[i] = Columns[i].Header;
                headerAligns[i] = Columns[i].HeaderAlign;
            }
            List<string>[] headerLines = WrapRow(headerTexts, widths, true);
            float headerHeight = RowHeight(headerLines);
            float rowsTop = pageHeight - Margin - TitleHeight - headerHeight;
            int maxLines = (int)((rowsTop - Margin - 2 * Padding) / LineHeight);

            List<StringBuilder> pages = new List<StringBuilder>();
            StringBuilder page = null;
            float y = 0;
            foreach (Cell[] row in Rows)
            {
                string[] texts = new string[row.Length];
                ReportEnum.Align[] aligns = new ReportEnum.Align[row.Length];
                for (int i = 0; i < row.Length; i++)
                {
                    texts[i] = row[i] == null ? "" : row[i].Text;
                    aligns[i] = row[i] == null ? Columns[i].DataAlign : row[i].Align;
                }
                List<string>[] lines = WrapRow(texts, widths, false);
                foreach (List<string> cellLines in lines)
                    if (cellLines.Count > maxLines)
                        cellLines.RemoveRange(maxLines, cellLines.Count - maxLines);
                float height = RowHeight(lines);
                if (page == null || y - height < Margin)
                {
                    page = StartPage(pages, pageWidth, pageHeight, headerLines, headerAligns, widths, headerHeight);
                    y = rowsTop;
                }
                DrawRow(page, y, height, lines, aligns, widths, false);
                y -= height;
            }
            if (page == null)
                StartPage(pages, pageWidth, pageHeight, headerLines, headerAligns, widths, headerHeight);

            ReportInByteArray = WriteFile(pages, pageWidth, pageHeight);
        }

        StringBuilder StartPage(List<StringBuilder> pages, float pageWidth, float pageHeight, List<string>[] headerLines, ReportEnum.Align[] headerAligns, float[] widths, float headerHeight)
        {
            StringBuilder page = new StringBuilder();
            pages.Add(page);
            page.Append("0.5 w\n");
            page.Append("BT /F2 ").Append(N(TitleSize)).Append(" Tf ").Append(N(Margin)).Append(' ')
                .Append(N(pageHeight - Margin - TitleSize)).Append(" Td ").Append(PdfString(Title)).Append(" Tj ET\n");
            string footer = (string.IsNullOrEmpty(Page) ? "" : Page + " ") + pages.Count.ToString(CultureInfo.InvariantCulture);
            page.Append("BT /F1 ").Append(N(FontSize)).Append(" Tf ").Append(N((pageWidth - TextWidth(footer, false)) / 2)).Append(' ')
                .Append(N(Margin / 2)).Append(" Td ").Append(PdfString(footer)).Append(" Tj ET\n");
            DrawRow(page, pageHeight - Margin - TitleHeight, headerHeight, headerLines, headerAligns, widths, true);
            return page;
        }

        static void DrawRow(StringBuilder page, float top, float height, List<string>[] lines, ReportEnum.Align[] aligns, float[] widths, bool header)
        {
            float x = Margin;
            for (int i = 0; i < widths.Length; i++)
            {
                string rect = N(x) + " " + N(top - height) + " " + N(widths[i]) + " " + N(height) + " re";
                if (header)
                    page.Append("0.85 g ").Append(rect).Append(" f 0 g\n");
                page.Append("q ").Append(rect).Append(" W n BT /").Append(header ? "F2 " : "F1 ").Append(N(FontSize)).Append(" Tf\n");
                float baseline = top - Padding - LineHeight + 2;
                float lastX = 0, lastY = 0;
                foreach (string line in lines[i])
                {
                    float w = TextWidth(line, header);
                    float tx;
                    if (aligns[i] == ReportEnum.Align.Right)
                        tx = x + widths[i] - Padding - w;
                    else if (aligns[i] == ReportEnum.Align.CENTER)
                        tx = x + (widths[i] - w) / 2;
                    else
                        tx = x + Padding;
                    page.Append(N(tx - lastX)).Append(' ').Append(N(baseline - lastY)).Append(" Td ").Append(PdfString(line)).Append(" Tj\n");
                    lastX = tx;
                    lastY = baseline;
                    baseline -= LineHeight;
                }
                page.Append("ET Q ").Append(rect).Append(" S\n");
                x += widths[i];
            }
        }

        static float RowHeight(List<string>[] lines)
        {
            int most = 1;
            foreach (List<string> cellLines in lines)
                if (cellLines.Count > most)
                    most = cellLines.Count;
            return most * LineHeight + 2 * Padding;
        }

        static List<string>[] WrapRow(string[] texts, float[] widths, bool bold)
        {
            List<string>[] lines = new List<string>[texts.Length];
            for (int i = 0; i < texts.Length; i++)
                lines[i] = Wrap(texts[i], widths[i] - 2 * Padding, bold);
            return lines;
        }

        /// <summary>
        /// Splits the text into lines no wider than width: at line breaks, then between words, and
        /// inside a word that is wider than the column on its own.
        /// </summary>
        static List<string> Wrap(string text, float width, bool bold)
        {
            List<string> lines = new List<string>();
            foreach (string paragraph in (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Replace('\t', ' ').Split('\n'))
            {
                string line = "";
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (TextWidth(candidate, bold) <= width)
                    {
                        line = candidate;
                        continue;
                    }
                    if (line.Length > 0)
                        lines.Add(line);
                    line = word;
                    while (line.Length > 1 && TextWidth(line, bold) > width)
                    {
                        int fit = 1;
                        while (fit < line.Length - 1 && TextWidth(line.Substring(0, fit + 1), bold) <= width)
                            fit++;
                        lines.Add(line.Substring(0, fit));
                        line = line.Substring(fit);
                    }
                }
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// Width in points of the text at the report's font size; bold text is taken a little wider.
        /// </summary>
        static float TextWidth(string text, bool bold)
        {
            float units = 0;
            foreach (char c in text)
                units += c >= ' ' && c <= '~' ? AsciiWidths[c - ' '] : 556;
            return units * FontSize / 1000f * (bold ? 1.1f : 1f);
        }

        /// <summary>
        /// The text as a PDF literal string of Windows-1252 codes.
        /// </summary>
        static string PdfString(string text)
        {
            StringBuilder sb = new StringBuilder("(");
            foreach (char c in text ?? "")
            {
                char code = c;
                if (c >= 0x80 && c < 0xA0 || c > 0xFF)
                {
                    int i = WinAnsiHighCodes.IndexOf(c);
                    code = i >= 0 ? (char)(0x80 + i) : '?';
                }
                else if (c < ' ')
                    code = ' ';
                if (code == '(' || code == ')' || code == '\\')
                    sb.Append('\\');
                sb.Append(code);
            }
            return sb.Append(')').ToString();
        }

        static string N(float value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        static byte[] WriteFile(List<StringBuilder> pages, float pageWidth, float pageHeight)
        {
            List<string> objects = new List<string>();
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
                kids.Append(5 + 2 * i).Append(" 0 R ");
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < pages.Count; i++)
            {
                string content = pages[i].ToString();
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + N(pageWidth) + " " + N(pageHeight) + "]"
                    + " /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + (6 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }

            MemoryStream file = new MemoryStream();
            Write(file, "%PDF-1.4\n%\u00E2\u00E3\u00CF\u00D3\n");
            long[] offsets = new long[objects.Count];
            for (int i = 0; i < objects.Count; i++)
            {
                offsets[i] = file.Position;
                Write(file, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = file.Position;
            StringBuilder tail = new StringBuilder();
            tail.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (long offset in offsets)
                tail.Append(offset.ToString("D10")).Append(" 00000 n \n");
            tail.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            Write(file, tail.ToString());
            return file.ToArray();
        }

        /// <summary>
        /// Writes the text one byte per character (every character here is below 256).
        /// </summary>
        static void Write(Stream stream, string text)
        {
            byte[] bytes = new byte[text.Length];
            for (int i = 0; i < text.Length; i++)
                bytes[i] = (byte)text[i];
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
