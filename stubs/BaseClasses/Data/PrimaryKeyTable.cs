// Stand-in for the runtime library's BaseClasses.Data.PrimaryKeyTable: base of the app's XxxTable singletons.
// Builds SQL from the table definition (table = its TableName, columns by columnName, values as parameters) and
// runs it on the table's connection (see DbConnections); rows come back as records of RecordClassName.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using Mono.Data.Sqlite;

namespace BaseClasses.Data
{
    public class PrimaryKeyTable : BaseTable, ITable
    {
        private Type _recordType;

        public PrimaryKeyTable()
        {
        }

        public string ApplicationName { get; set; }

        public string ConnectionName { get; set; }

        // "ns.XxxRecord, App_Code": the type is looked up by its name in the loaded assemblies.
        public string RecordClassName { get; set; }

        public IRelationalDataAdapter DataAdapter { get; set; }

        // Always ANDed to the filters of the queries.
        public BaseFilter InnerFilter { get; set; }

        public IRecord CreateRecord()
        {
            return NewRecord();
        }

        public IRecord CreateRecord(string tempId)
        {
            return NewRecord();
        }

        public ArrayList GetRecordList(BaseFilter filter, OrderBy orderBy, int pageIndex, int pageSize)
        {
            return DbConnections.Run(ConnectionName, cmd =>
            {
                SqlParams p = new SqlParams(cmd);
                cmd.CommandText = "SELECT " + SelectList() + From() + Where(filter, p) + Order(orderBy) + Page(p, pageIndex, pageSize);
                ArrayList list = new ArrayList();
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        PrimaryKeyRecord rec = NewRecord();
                        rec.Load(ReadValues(reader));
                        list.Add(rec);
                    }
                }
                return list;
            });
        }

        public ArrayList GetRecordList(BaseFilter filter, OrderBy orderBy, int pageIndex, int pageSize, ref int totalRows)
        {
            ArrayList list = GetRecordList(filter, orderBy, pageIndex, pageSize);
            totalRows = (int)GetRecordListCount(filter, null);
            return list;
        }

        public long GetRecordListCount(BaseFilter filter, OrderBy orderBy)
        {
            return DbConnections.Run(ConnectionName, cmd =>
            {
                SqlParams p = new SqlParams(cmd);
                cmd.CommandText = "SELECT COUNT(*)" + From() + Where(filter, p);
                return Convert.ToInt64(cmd.ExecuteScalar());
            });
        }

        // The record with this key; throws when there is none.
        public IRecord GetRecordData(KeyValue key, bool mutable)
        {
            object[] values = DbConnections.Run(ConnectionName, cmd => ReadRow(cmd, key));
            if (values == null)
            {
                throw new DataException("No " + TableDefinition.TableName + " record has the key " + key.ToString() + ".");
            }
            PrimaryKeyRecord rec = NewRecord();
            rec.Load(values);
            return rec;
        }

        // id: a key in XML form or a plain id.
        public IRecord GetRecordData(string id, bool mutable)
        {
            return GetRecordData(TableDefinition.PrimaryKey.ParseValue(id), mutable);
        }

        public void DeleteOneRecord(KeyValue key)
        {
            DbConnections.Run(ConnectionName, cmd =>
            {
                SqlParams p = new SqlParams(cmd);
                cmd.CommandText = "DELETE" + From() + KeyWhere(key, p);
                return cmd.ExecuteNonQuery();
            });
        }

        public void DeleteRecordList(BaseFilter filter)
        {
            DbConnections.Run(ConnectionName, cmd =>
            {
                SqlParams p = new SqlParams(cmd);
                cmd.CommandText = "DELETE" + From() + Where(filter, p);
                return cmd.ExecuteNonQuery();
            });
        }

        // The SUM/COUNT of the selected column over the given page of matching rows, as text.
        public string GetColumnStatistics(SqlBuilderColumnSelection columns, BaseFilter filter, OrderBy orderBy, int pageIndex, int pageSize)
        {
            return DbConnections.Run(ConnectionName, cmd =>
            {
                SqlParams p = new SqlParams(cmd);
                cmd.CommandText = "SELECT " + columns.Columns[0].ToSql() + " FROM (SELECT *" + From() + Where(filter, p) + Order(orderBy) + Page(p, pageIndex, pageSize) + ")";
                object result = cmd.ExecuteScalar();
                return result is DBNull ? "" : ColumnValue.ToText(result);
            });
        }

        // The values (distinct when the selection says so) of the selected column, in ColumnValue text form.
        public string[] GetColumnValues(SqlBuilderColumnSelection columns, BaseFilter filter, OrderBy orderBy, int pageIndex, int pageSize)
        {
            return DbConnections.Run(ConnectionName, cmd =>
            {
                SqlParams p = new SqlParams(cmd);
                List<string> select = new List<string>();
                foreach (SqlBuilderColumnOperation c in columns.Columns)
                {
                    select.Add(c.ToSql());
                }
                cmd.CommandText = "SELECT " + (columns.Distinct ? "DISTINCT " : "") + string.Join(", ", select.ToArray()) +
                    From() + Where(filter, p) + Order(orderBy) + Page(p, pageIndex, pageSize);
                List<string> values = new List<string>();
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object value = SqlParams.FromDbValue(reader.GetValue(0), columns.Columns[0].Column);
                        if (value != null)
                        {
                            values.Add(ColumnValue.ToText(value));
                        }
                    }
                }
                return values.ToArray();
            });
        }

        // The records as a DataTable, one column per table column (named by its database name).
        public DataTable CreateDataTable(BaseRecord[] records, string name)
        {
            DataTable table = new DataTable(name ?? TableDefinition.TableName);
            foreach (BaseColumn col in TableDefinition.ColumnList)
            {
                table.Columns.Add(col.DbName, typeof(object));
            }
            foreach (BaseRecord rec in records)
            {
                DataRow row = table.NewRow();
                for (int i = 0; i < rec.Values.Length; i++)
                {
                    row[i] = rec.Values[i] ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        // CSV of the matching rows: a header of column UI names, then the formatted values.
        public string ExportRecordData(BaseFilter filter)
        {
            StringBuilder csv = new StringBuilder();
            List<BaseColumn> cols = new List<BaseColumn>();
            foreach (BaseColumn col in TableDefinition.ColumnList)
            {
                if (!col.IsBinary)
                {
                    cols.Add(col);
                }
            }
            List<string> line = new List<string>();
            foreach (BaseColumn col in cols)
            {
                line.Add(CsvField(col.Name));
            }
            csv.Append(string.Join(",", line.ToArray())).Append("\r\n");
            foreach (BaseRecord rec in GetRecordList(filter, null, MIN_PAGE_NUMBER, MAX_BATCH_SIZE))
            {
                line.Clear();
                foreach (BaseColumn col in cols)
                {
                    line.Add(CsvField(rec.Format(col)));
                }
                csv.Append(string.Join(",", line.ToArray())).Append("\r\n");
            }
            return csv.ToString();
        }

        private static string CsvField(string text)
        {
            if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0)
            {
                return text;
            }
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        // INSERT of the record's non-null values; an identity column, or a key column left empty (SQLite
        // numbers an integer key), gets the new row id.
        internal void Insert(BaseRecord rec)
        {
            DbConnections.Run(ConnectionName, cmd =>
            {
                SqlParams p = new SqlParams(cmd);
                List<string> cols = new List<string>();
                List<string> values = new List<string>();
                ColumnList list = TableDefinition.ColumnList;
                int identity = -1;
                for (int i = 0; i < list.Count; i++)
                {
                    if (((BaseColumn)list[i]).IsIdentity || (((BaseColumn)list[i]).IsPrimaryKey && rec.Values[i] == null))
                    {
                        identity = i;
                    }
                    else if (rec.Values[i] != null)
                    {
                        cols.Add(SqlParams.Quote(((BaseColumn)list[i]).DbName));
                        values.Add(p.Add(SqlParams.ToDbValue(rec.Values[i])));
                    }
                }
                cmd.CommandText = "INSERT INTO " + SqlParams.Quote(TableDefinition.TableName) +
                    (cols.Count == 0 ? " DEFAULT VALUES" : " (" + string.Join(", ", cols.ToArray()) + ") VALUES (" + string.Join(", ", values.ToArray()) + ")");
                cmd.ExecuteNonQuery();
                if (identity >= 0)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "SELECT last_insert_rowid()";
                    rec.Values[identity] = Convert.ToInt64(cmd.ExecuteScalar());
                }
                if (TableDefinition.PrimaryKey != null)
                {
                    rec.Load(ReadRow(cmd, ((PrimaryKeyRecord)rec).GetID()));
                }
                else
                {
                    rec.Created = true;
                }
                return 0;
            });
        }

        // UPDATE of the changed values, refused when the row changed since the record was read.
        internal void Update(BaseRecord rec)
        {
            DbConnections.Run(ConnectionName, cmd =>
            {
                object[] current = ReadRow(cmd, rec.LoadedKey);
                if (current == null)
                {
                    throw new DataException("The " + TableDefinition.TableName + " record was deleted by another user.");
                }
                if (CheckSum(current) != rec.LoadedCheckSum)
                {
                    throw new DataException("The " + TableDefinition.TableName + " record was changed by another user since it was read.");
                }
                cmd.Parameters.Clear();
                SqlParams p = new SqlParams(cmd);
                List<string> sets = new List<string>();
                ColumnList list = TableDefinition.ColumnList;
                for (int i = 0; i < list.Count; i++)
                {
                    if (rec.Changed[i])
                    {
                        sets.Add(SqlParams.Quote(((BaseColumn)list[i]).DbName) + " = " + p.Add(SqlParams.ToDbValue(rec.Values[i])));
                    }
                }
                cmd.CommandText = "UPDATE " + SqlParams.Quote(TableDefinition.TableName) + " SET " + string.Join(", ", sets.ToArray()) + KeyWhere(rec.LoadedKey, p);
                cmd.ExecuteNonQuery();
                rec.Load(ReadRow(cmd, ((PrimaryKeyRecord)rec).GetID()));
                return 0;
            });
        }

        internal static string CheckSum(object[] values)
        {
            StringBuilder text = new StringBuilder();
            foreach (object value in values)
            {
                object db = SqlParams.ToDbValue(value);
                text.Append(db is byte[] ? Convert.ToBase64String((byte[])db) : Convert.ToString(db, System.Globalization.CultureInfo.InvariantCulture));
                text.Append(value == null ? "\u0001" : "\u0000");
            }
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToString()))).Replace("-", "");
            }
        }

        // The singleton (static Instance field) of the table class named "ns.XxxTable, App_Code".
        internal static PrimaryKeyTable GetInstance(string tableClassName)
        {
            for (Type t = FindType(tableClassName); t != null; t = t.BaseType)
            {
                System.Reflection.FieldInfo field = t.GetField("Instance", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (PrimaryKeyTable)field.GetValue(null);
                }
            }
            throw new DataException("No table class " + tableClassName + " with an Instance.");
        }

        // The type of an "ns.Name, Assembly" name, looked up by its full name in the loaded assemblies.
        private static Type FindType(string className)
        {
            string typeName = className.Split(',')[0].Trim();
            Type type = null;
            foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = type ?? asm.GetType(typeName);
            }
            return type;
        }

        private PrimaryKeyRecord NewRecord()
        {
            if (_recordType == null && RecordClassName != null)
            {
                _recordType = FindType(RecordClassName);
            }
            if (_recordType == null)
            {
                return new PrimaryKeyRecord(this);
            }
            return (PrimaryKeyRecord)Activator.CreateInstance(_recordType, true);
        }

        private object[] ReadRow(SqliteCommand cmd, KeyValue key)
        {
            cmd.Parameters.Clear();
            SqlParams p = new SqlParams(cmd);
            cmd.CommandText = "SELECT " + SelectList() + From() + KeyWhere(key, p);
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                return reader.Read() ? ReadValues(reader) : null;
            }
        }

        private object[] ReadValues(SqliteDataReader reader)
        {
            ColumnList list = TableDefinition.ColumnList;
            object[] values = new object[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                values[i] = SqlParams.FromDbValue(reader.GetValue(i), ((BaseColumn)list[i]));
            }
            return values;
        }

        private string SelectList()
        {
            List<string> cols = new List<string>();
            foreach (BaseColumn col in TableDefinition.ColumnList)
            {
                cols.Add(SqlParams.Quote(col.DbName));
            }
            return string.Join(", ", cols.ToArray());
        }

        private string From()
        {
            return " FROM " + SqlParams.Quote(TableDefinition.TableName);
        }

        private string Where(BaseFilter filter, SqlParams p)
        {
            BaseFilter all = BaseFilter.CombineFilters(CompoundFilter.CompoundingOperators.And_Operator, InnerFilter, filter);
            return all == null ? "" : " WHERE " + all.ToSql(p);
        }

        private string KeyWhere(KeyValue key, SqlParams p)
        {
            if (TableDefinition.PrimaryKey == null)
            {
                throw new DataException("The " + TableDefinition.TableName + " table has no primary key.");
            }
            List<string> parts = new List<string>();
            foreach (BaseColumn col in TableDefinition.PrimaryKey.Columns)
            {
                parts.Add(SqlParams.Quote(col.DbName) + " = " + p.Add(SqlParams.ToDbValue(key.GetColumnValue(col).Value)));
            }
            return " WHERE " + string.Join(" AND ", parts.ToArray());
        }

        private static string Order(OrderBy orderBy)
        {
            return orderBy == null || orderBy.Items.Count == 0 ? "" : " ORDER BY " + orderBy.ToSql();
        }

        private static string Page(SqlParams p, int pageIndex, int pageSize)
        {
            if (pageSize <= 0 || pageSize == MAX_BATCH_SIZE)
            {
                return pageIndex <= 0 ? "" : " LIMIT 0";
            }
            return " LIMIT " + p.Add((long)pageSize) + " OFFSET " + p.Add((long)pageIndex * pageSize);
        }
    }
}
