// Stand-in for the outside library's ReportTools.ReportCreator.WordReport: the Word buttons of the
// table controls fill it (see TabularReport) and send ReportInByteArray as "<Title>.doc". save() writes
// the report as a Rich Text Format document, which Word and LibreOffice open from a .doc file: the
// title, then one ruled table: a grey header row marked as the heading row (Word repeats it on each
// page), one row per WriteRow with the text aligned as given and kept on one page, and "<Page> n" in
// the footer.
using System.Globalization;
using System.Text;
using ReportTools.Shared;

namespace ReportTools.ReportCreator
{
    public class WordReport : TabularReport
    {
        const int TwipsPerPoint = 20;

        public void save()
        {
            float pageWidth, pageHeight;
            float[] widths;
            LayOut(out pageWidth, out pageHeight, out widths);

            StringBuilder rtf = new StringBuilder();
            rtf.Append(@"{\rtf1\ansi\ansicpg1252\deff0\uc1{\fonttbl{\f0\fswiss Arial;}}{\colortbl;\red217\green217\blue217;}").Append('\n');
            rtf.Append(@"\paperw").Append(Twips(pageWidth)).Append(@"\paperh").Append(Twips(pageHeight));
            if (pageWidth > pageHeight)
                rtf.Append(@"\landscape");
            rtf.Append(@"\margl").Append(Twips(Margin)).Append(@"\margr").Append(Twips(Margin))
                .Append(@"\margt").Append(Twips(Margin)).Append(@"\margb").Append(Twips(Margin)).Append('\n');
            rtf.Append(@"{\footer\pard\qc\fs16 ").Append(Text(string.IsNullOrEmpty(Page) ? "" : Page + " "))
                .Append(@"{\field{\*\fldinst PAGE}{\fldrslt 1}}\par}").Append('\n');
            rtf.Append(@"\pard\plain\b\fs28 ").Append(Text(Title)).Append(@"\par").Append('\n');

            string[] headers = new string[Columns.Count];
            ReportEnum.Align[] headerAligns = new ReportEnum.Align[Columns.Count];
            for (int i = 0; i < Columns.Count; i++)
            {
                headers[i] = Columns[i].Header;
                headerAligns[i] = Columns[i].HeaderAlign;
            }
            AppendRow(rtf, widths, headers, headerAligns, true);
            foreach (Cell[] row in Rows)
            {
                string[] texts = new string[row.Length];
                ReportEnum.Align[] aligns = new ReportEnum.Align[row.Length];
                for (int i = 0; i < row.Length; i++)
                {
                    texts[i] = row[i] == null ? "" : row[i].Text;
                    aligns[i] = row[i] == null ? Columns[i].DataAlign : row[i].Align;
                }
                AppendRow(rtf, widths, texts, aligns, false);
            }
            rtf.Append(@"\pard\par}").Append('\n');

            ReportInByteArray = Encoding.ASCII.GetBytes(rtf.ToString());
        }

        static void AppendRow(StringBuilder rtf, float[] widths, string[] texts, ReportEnum.Align[] aligns, bool header)
        {
            rtf.Append(@"\trowd\trgaph60\trkeep");
            if (header)
                rtf.Append(@"\trhdr");
            float right = 0;
            foreach (float width in widths)
            {
                right += width;
                if (header)
                    rtf.Append(@"\clcbpat1");
                rtf.Append(@"\clbrdrt\brdrs\brdrw10\clbrdrl\brdrs\brdrw10\clbrdrb\brdrs\brdrw10\clbrdrr\brdrs\brdrw10\cellx").Append(Twips(right));
            }
            rtf.Append('\n');
            for (int i = 0; i < texts.Length; i++)
            {
                rtf.Append(@"\pard\intbl");
                if (aligns[i] == ReportEnum.Align.Right)
                    rtf.Append(@"\qr");
                else if (aligns[i] == ReportEnum.Align.CENTER)
                    rtf.Append(@"\qc");
                else
                    rtf.Append(@"\ql");
                rtf.Append(header ? @"\plain\b\fs16 " : @"\plain\fs16 ").Append(Text(texts[i])).Append(@"\cell").Append('\n');
            }
            rtf.Append(@"\row").Append('\n');
        }

        static string Twips(float points)
        {
            return ((int)(points * TwipsPerPoint)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The text as RTF: control characters escaped, line breaks as \line, other than ASCII as \u.
        /// </summary>
        static string Text(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n'))
            {
                if (c == '\\' || c == '{' || c == '}')
                    sb.Append('\\').Append(c);
                else if (c == '\n')
                    sb.Append(@"\line ");
                else if (c == '\t')
                    sb.Append(@"\tab ");
                else if (c < ' ')
                    continue;
                else if (c > '~')
                    sb.Append(@"\u").Append(((short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
