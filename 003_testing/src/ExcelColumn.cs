/*
 * Keeps a column together with a format string for display. The constructor sets both through the
 * public properties, which can be replaced at any time.
 */
using System.Web;
using BaseClasses.Data;

namespace testing
{
    public class ExcelColumn
    {
        BaseColumn _column;
        string _format;

        /// <summary>
        /// Neither argument is checked, so a null column or format is stored as given.
        /// </summary>
        public ExcelColumn(BaseColumn col, string format)
        {
            DisplayColumn = col;
            DisplayFormat = format;
        }
		
        public BaseColumn DisplayColumn
        {
            get
            {
                return _column;
            }
            set
            {
                _column = value;
            }
        }
        public string DisplayFormat
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
            }
        }
    }



}
