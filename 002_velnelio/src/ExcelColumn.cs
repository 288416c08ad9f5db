/*
 * Holds a database column paired with a display format string, as a plain value holder with no
 * validation or formatting logic of its own.
 */
namespace velnelio
{
    public class ExcelColumn
    {
        
        //constructor for the class
        public ExcelColumn(BaseClasses.Data.BaseColumn col, string format)
        {

            // Both arguments are stored as given, including null, since nothing is checked here or
            // in the setters.
            DisplayColumn = col;
            DisplayFormat = format;
        }

        private BaseClasses.Data.BaseColumn _column ;
        private string _format;

        public BaseClasses.Data.BaseColumn DisplayColumn
        {
            get { return _column; }
            set { _column = value; }
        }

        public string DisplayFormat
        {
            get { return _format; }
            set { _format = value; }
        }

    }
}
