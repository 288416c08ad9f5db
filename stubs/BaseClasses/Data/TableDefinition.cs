// Stand-in for the runtime library's BaseClasses.Data.TableDefinition: a table's columns and primary key,
// filled from its XML definition by XmlTableDefinition.InitializeTableDefinition.
namespace BaseClasses.Data
{
    public class TableDefinition
    {
        public enum TableTypes
        {
            SQL,
            VIEW,
            ADP_VIEW,
            DataSet,
            EDITABLE_ADAPTER,
            XML,
            Xml = XML
        }

        private readonly ColumnList _columnList = new ColumnList();

        public TableDefinition()
        {
            TableType = TableTypes.SQL;
        }

        public ColumnList ColumnList
        {
            get { return _columnList; }
        }

        public BaseColumn[] Columns
        {
            get { return (BaseColumn[])_columnList.ToArray(typeof(BaseColumn)); }
        }

        // Null when no column is part of the key.
        public BaseKey PrimaryKey { get; internal set; }

        public TableTypes TableType { get; internal set; }

        public string TableClassName { get; set; }

        public object AdapterMetaData { get; set; }

        // Database table name.
        internal string TableName;
    }
}
