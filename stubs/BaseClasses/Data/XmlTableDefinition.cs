// Stand-in for the runtime library's BaseClasses.Data.XmlTableDefinition: reads the XML table definition string
// the app ships (<XMLDefinition><ColumnDefinition><Column InternalName=.. ColumnNum=..><columnName>..
// <columnUIName>.. <columnType>Number|String|Date|Very Large String|Image|Email|Password</columnType>
// <columnDBType>.. <columnDefault>.. <columnPK>Y|N .. <columnIdentity>.. <columnReadOnly>.. <foreignKey><columnFKName>..
// <columnFKTable>ns.XxxTable, App_Code</columnFKTable><columnFKColumn>..<columnFKColumnDisplay>..</foreignKey></Column>..
// </ColumnDefinition><TableName>..<ConnectionName>..</XMLDefinition>) into a TableDefinition.
using System.Collections.Generic;
using System.Xml;

namespace BaseClasses.Data
{
    public class XmlTableDefinition
    {
        // Columns of every initialized definition by table and internal name (OrderBy.FromXmlString finds them here).
        private static readonly Dictionary<string, BaseColumn> _columns = new Dictionary<string, BaseColumn>();

        private readonly XmlDocument _doc = new XmlDocument();

        public XmlTableDefinition(string xml)
        {
            _doc.LoadXml(xml);
        }

        public string GetConnectionName()
        {
            return Text(_doc.DocumentElement, "ConnectionName");
        }

        public void InitializeTableDefinition(TableDefinition definition)
        {
            definition.TableName = Text(_doc.DocumentElement, "TableName");
            string tableKey = definition.TableClassName ?? definition.TableName;
            BaseKey key = new BaseKey();
            foreach (XmlElement el in _doc.DocumentElement.SelectNodes("ColumnDefinition/Column"))
            {
                BaseColumn col = NewColumn(Text(el, "columnType"));
                col.InternalName = el.GetAttribute("InternalName");
                col.DbName = Text(el, "columnName");
                col.Name = Text(el, "columnUIName");
                string codeName = Text(el, "columnCodeName");
                col.UniqueName = string.IsNullOrEmpty(codeName) ? col.DbName : codeName;
                col.DefaultValue = Text(el, "columnDefault");
                col.IsPrimaryKey = Text(el, "columnPK") == "Y";
                col.IsIdentity = Text(el, "columnIdentity") == "Y";
                col.IsValuesReadOnly = Text(el, "columnReadOnly") == "Y";
                col.ColumnType = col.IsIdentity ? BaseColumn.ColumnTypes.Identity : TypeOf(Text(el, "columnType"));
                col.TableKey = tableKey;
                col.ForeignKeyName = Text(el, "foreignKey/columnFKName");
                col.ForeignTable = Text(el, "foreignKey/columnFKTable");
                col.ForeignColumn = Text(el, "foreignKey/columnFKColumn");
                col.ForeignDisplay = Text(el, "foreignKey/columnFKColumnDisplay");
                definition.ColumnList.Add(col);
                if (col.IsPrimaryKey)
                {
                    key.Columns.Add(col);
                }
                lock (_columns)
                {
                    _columns[tableKey + "|" + col.InternalName] = col;
                }
            }
            definition.PrimaryKey = key.Columns.Count > 0 ? key : null;
        }

        internal static BaseColumn FindColumn(string tableKey, string internalName)
        {
            BaseColumn col;
            lock (_columns)
            {
                _columns.TryGetValue(tableKey + "|" + internalName, out col);
            }
            return col;
        }

        private static BaseColumn NewColumn(string columnType)
        {
            switch (columnType)
            {
                case "Number": return new NumberColumn();
                case "Date": return new DateColumn();
                case "Very Large String": return new ClobColumn();
                case "Image": return new ImageColumn();
                case "Email": return new EmailColumn();
                case "Password": return new PasswordColumn();
                default: return new StringColumn();
            }
        }

        private static BaseColumn.ColumnTypes TypeOf(string columnType)
        {
            switch (columnType)
            {
                case "Number": return BaseColumn.ColumnTypes.Number;
                case "Date": return BaseColumn.ColumnTypes.Date;
                case "Very Large String": return BaseColumn.ColumnTypes.VeryLargeString;
                case "Image": return BaseColumn.ColumnTypes.Image;
                case "Email": return BaseColumn.ColumnTypes.Email;
                case "Password": return BaseColumn.ColumnTypes.Password;
                default: return BaseColumn.ColumnTypes.String;
            }
        }

        private static string Text(XmlElement parent, string name)
        {
            XmlNode node = parent.SelectSingleNode(name);
            return node == null ? null : node.InnerText;
        }
    }
}
