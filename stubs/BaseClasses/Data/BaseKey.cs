// Stand-in for the runtime library's BaseClasses.Data.BaseKey: the primary key of a table definition.
namespace BaseClasses.Data
{
    public class BaseKey
    {
        private readonly ColumnList _columns = new ColumnList();

        public ColumnList Columns
        {
            get { return _columns; }
        }

        public bool IsCompositeKey
        {
            get { return _columns.Count > 1; }
        }

        // A key from its XML form or from a plain id (single-column keys).
        public KeyValue ParseValue(string text)
        {
            if (KeyValue.IsXmlKey(text))
            {
                return KeyValue.XmlToKey(text);
            }
            KeyValue key = new KeyValue();
            key.AddElement(((BaseColumn)_columns[0]).InternalName, text);
            return key;
        }
    }
}
