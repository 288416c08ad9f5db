// Stand-in for what the outside library's ReportTools.ReportCreator.PDFReport and WordReport share: the
// report buttons of the table controls build a table with it. AddColumn gives a column its header
// text and alignment, the key its values come under ("${Table.Column.Name}"), their alignment and a
// width in millimetres; AddData fills the current row by key (cut to at most maxChars characters when
// given), WriteRow ends it. The writers lay the table out on A4, upright when the widths fit and
// across otherwise, scaled down when they fit neither way. The layout file (SpecificReportFileName)
// and ApplicationPath are kept as given; the table is laid out the same way whatever they hold.
using System.Collections.Generic;
using ReportTools.Shared;

namespace ReportTools.ReportCreator
{
    public abstract class TabularReport
    {
        protected class Column
        {
            public string Header;
            public ReportEnum.Align HeaderAlign;
            public string Key;
            public ReportEnum.Align DataAlign;
            public float Width;
        }

        protected class Cell
        {
            public string Text;
            public ReportEnum.Align Align;
        }

        protected const float PointsPerMillimetre = 72f / 25.4f;
        protected const float A4ShortSide = 595f;
        protected const float A4LongSide = 842f;
        protected const float Margin = 36f;

        protected List<Column> Columns = new List<Column>();
        protected List<Cell[]> Rows = new List<Cell[]>();
        Dictionary<string, Cell> _currentRow = new Dictionary<string, Cell>();

        public string Title { get; set; }

        /// <summary>
        /// The word printed before each page number ("Page").
        /// </summary>
        public string Page { get; set; }

        public string ApplicationPath { get; set; }

        public string SpecificReportFileName { get; set; }

        /// <summary>
        /// The finished document; null until the report is closed (PDF) or saved (Word).
        /// </summary>
        public byte[] ReportInByteArray { get; protected set; }

        public void AddColumn(string headerText, ReportEnum.Align headerAlign, string key, ReportEnum.Align dataAlign, float width)
        {
            Column col = new Column();
            col.Header = headerText;
            col.HeaderAlign = headerAlign;
            col.Key = key;
            col.DataAlign = dataAlign;
            col.Width = width;
            Columns.Add(col);
        }

        public void AddData(string key, string text, ReportEnum.Align align)
        {
            AddData(key, text, align, 0);
        }

        public void AddData(string key, string text, ReportEnum.Align align, int maxChars)
        {
            if (text != null && maxChars > 0 && text.Length > maxChars)
                text = text.Substring(0, maxChars);
            Cell cell = new Cell();
            cell.Text = text;
            cell.Align = align;
            _currentRow[key] = cell;
        }

        public void WriteRow()
        {
            Cell[] row = new Cell[Columns.Count];
            for (int i = 0; i < Columns.Count; i++)
            {
                Cell cell;
                _currentRow.TryGetValue(Columns[i].Key, out cell);
                row[i] = cell;
            }
            Rows.Add(row);
            _currentRow.Clear();
        }

        /// <summary>
        /// Page size (in points) and column widths (in points) for the table: upright A4 when the
        /// widths fit between the margins, A4 across when they fit there, otherwise across and scaled.
        /// </summary>
        protected void LayOut(out float pageWidth, out float pageHeight, out float[] widths)
        {
            float total = 0;
            foreach (Column col in Columns)
                total += col.Width * PointsPerMillimetre;
            bool upright = total <= A4ShortSide - 2 * Margin;
            pageWidth = upright ? A4ShortSide : A4LongSide;
            pageHeight = upright ? A4LongSide : A4ShortSide;
            float scale = total > pageWidth - 2 * Margin ? (pageWidth - 2 * Margin) / total : 1f;
            widths = new float[Columns.Count];
            for (int i = 0; i < Columns.Count; i++)
                widths[i] = Columns[i].Width * PointsPerMillimetre * scale;
        }
    }
}
