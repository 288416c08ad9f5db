using System;
using System.IO;
using BaseClasses.Data;
using Mono.Data.Sqlite;

namespace Tests.Data
{
    // A tiny table in the parts' definition format, on a temporary SQLite file (made by Seed, deleted by Drop).
    public class ThingTable : PrimaryKeyTable
    {
        private const string Definition = @"<XMLDefinition Version=""5.2"" Type=""GENERIC""><ColumnDefinition>" +
            @"<Column InternalName=""0"" ColumnNum=""0""><columnName>ThingID</columnName><columnUIName>Thing</columnUIName><columnType>Number</columnType><columnDBType>int</columnDBType><columnPK>Y</columnPK><columnIdentity>Y</columnIdentity></Column>" +
            @"<Column InternalName=""1"" ColumnNum=""1""><columnName>Name</columnName><columnUIName>Name</columnUIName><columnType>String</columnType><columnDBType>varchar</columnDBType><columnPK>N</columnPK><columnIdentity>N</columnIdentity></Column>" +
            @"<Column InternalName=""2"" ColumnNum=""2""><columnName>Amount</columnName><columnUIName>Amount</columnUIName><columnType>Number</columnType><columnDBType>int</columnDBType><columnPK>N</columnPK><columnIdentity>N</columnIdentity></Column>" +
            @"<Column InternalName=""3"" ColumnNum=""3""><columnName>Made</columnName><columnUIName>Made</columnUIName><columnType>Date</columnType><columnDBType>smalldatetime</columnDBType><columnPK>N</columnPK><columnIdentity>N</columnIdentity></Column>" +
            @"<Column InternalName=""4"" ColumnNum=""4""><columnName>Parent</columnName><columnUIName>Parent</columnUIName><columnType>Number</columnType><columnDBType>int</columnDBType><columnPK>N</columnPK><columnIdentity>N</columnIdentity>" +
            @"<foreignKey><columnFKName>FK_Things_Parent</columnFKName><columnFKTable>Tests.Data.ThingTable, App_Code</columnFKTable><columnFKColumn>ThingID</columnFKColumn><columnFKColumnDisplay>Name</columnFKColumnDisplay></foreignKey></Column>" +
            @"</ColumnDefinition><TableName>Things</TableName><ConnectionName>ThingsDb</ConnectionName></XMLDefinition>";

        public static readonly ThingTable Instance = new ThingTable();

        private readonly string _path = Path.Combine(Path.GetTempPath(), "things-" + Guid.NewGuid().ToString("N") + ".db");

        private ThingTable()
        {
            XmlTableDefinition def = new XmlTableDefinition(Definition);
            TableDefinition = new TableDefinition();
            TableDefinition.TableClassName = "Tests.Data.ThingTable, App_Code";
            def.InitializeTableDefinition(TableDefinition);
            ConnectionName = def.GetConnectionName();
            RecordClassName = "Tests.Data.ThingRecord, App_Code";
            DbConnections.SetConnectionString(ConnectionName, "Data Source=" + _path);
        }

        public BaseColumn Id { get { return (BaseColumn)TableDefinition.ColumnList[0]; } }
        public BaseColumn Name { get { return (BaseColumn)TableDefinition.ColumnList[1]; } }
        public BaseColumn Amount { get { return (BaseColumn)TableDefinition.ColumnList[2]; } }
        public BaseColumn Made { get { return (BaseColumn)TableDefinition.ColumnList[3]; } }
        public BaseColumn Parent { get { return (BaseColumn)TableDefinition.ColumnList[4]; } }

        // Apple 5 2025-01-01, Banana 10 2025-02-01 (parent Apple), Cherry 15 2025-03-01, apricot 20 2025-04-01.
        public void Seed()
        {
            Sql("CREATE TABLE Things (ThingID INTEGER PRIMARY KEY AUTOINCREMENT, Name varchar(25), Amount int, Made smalldatetime, Parent int)");
            Sql("INSERT INTO Things (Name, Amount, Made, Parent) VALUES ('Apple', 5, '2025-01-01 00:00:00', NULL), ('Banana', 10, '2025-02-01 00:00:00', 1), " +
                "('Cherry', 15, '2025-03-01 00:00:00', NULL), ('apricot', 20, '2025-04-01 00:00:00', NULL)");
        }

        public void Drop()
        {
            File.Delete(_path);
        }

        public object Sql(string sql)
        {
            return DbConnections.Run(ConnectionName, cmd =>
            {
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            });
        }
    }

    public class ThingRecord : PrimaryKeyRecord
    {
        public ThingRecord() : base(ThingTable.Instance)
        {
        }
    }
}
