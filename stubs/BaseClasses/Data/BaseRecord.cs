// Stand-in for the runtime library's BaseClasses.Data.BaseRecord: one row of a table, its typed values
// (one per definition column) and what changed since it was read; Save inserts or updates it.
using System;

namespace BaseClasses.Data
{
    public class BaseRecord : IRecord
    {
        internal readonly PrimaryKeyTable Table;
        internal object[] Values;
        internal bool[] Changed;
        internal bool Created;
        internal string LoadedCheckSum;
        internal KeyValue LoadedKey;

        internal BaseRecord(PrimaryKeyTable table)
        {
            Table = table;
            int count = table.TableDefinition.ColumnList.Count;
            Values = new object[count];
            Changed = new bool[count];
        }

        internal BaseRecord(BaseRecord record, PrimaryKeyTable table)
        {
            Table = table;
            Values = (object[])record.Values.Clone();
            Changed = (bool[])record.Changed.Clone();
            Created = record.Created;
            LoadedCheckSum = record.LoadedCheckSum;
            LoadedKey = record.LoadedKey;
        }

        public PrimaryKeyTable TableAccess
        {
            get { return Table; }
        }

        // True once the row is in the database.
        public bool IsCreated
        {
            get { return Created; }
        }

        public bool IsAnyValueChanged
        {
            get { return Array.IndexOf(Changed, true) >= 0; }
        }

        public ColumnValue GetValue(BaseColumn col)
        {
            return new ColumnValue(col == null ? null : Values[IndexOf(col)]);
        }

        // The value's text, or null for a null value (or no column).
        public string GetString(BaseColumn col)
        {
            object value = col == null ? null : Values[IndexOf(col)];
            return value == null ? null : ColumnValue.ToText(value);
        }

        public void SetValue(ColumnValue value, BaseColumn col)
        {
            object v = value == null ? null : value.Value;
            if (v is string && col.ColumnType != BaseColumn.ColumnTypes.String)
            {
                v = col.ParseText((string)v);
            }
            else if (v != null && col.IsNumber && !(v is decimal))
            {
                decimal d = Convert.ToDecimal(v);
                v = d == decimal.Truncate(d) ? (object)(long)d : d;
            }
            Set(col, v);
        }

        // Sets the value from text (current or invariant culture); empty text is null.
        public void SetString(string text, BaseColumn col)
        {
            Set(col, col.ParseText(text));
        }

        // Sets the value from text entered in the UI or imported (a foreign key also from its display text).
        public void Parse(string text, BaseColumn col)
        {
            Set(col, col.ParseInput(text));
        }

        // Display text of the value ("" for null); a foreign key shows the referenced row's display column.
        public string Format(BaseColumn col)
        {
            object value = Values[IndexOf(col)];
            return col.FormatForeign(value) ?? col.FormatValue(value);
        }

        public void Save()
        {
            if (!Created)
            {
                Table.Insert(this);
            }
            else if (IsAnyValueChanged)
            {
                Table.Update(this);
            }
        }

        public static BaseRecord Copy(BaseRecord record, bool copyKey)
        {
            return ((PrimaryKeyRecord)record).Copy(copyKey);
        }

        // The URL expression prefixes that name record values rather than controls ({PK:..}, {FK:..}, {FV:..}).
        public static bool IsKnownExpressionPrefix(string prefix)
        {
            string p = prefix == null ? "" : prefix.ToUpperInvariant();
            return p == "PK" || p == "FK" || p == "FV";
        }

        internal void Load(object[] values)
        {
            Values = values;
            Changed = new bool[values.Length];
            Created = true;
            LoadedCheckSum = PrimaryKeyTable.CheckSum(values);
            LoadedKey = Table.TableDefinition.PrimaryKey == null ? null : ((PrimaryKeyRecord)this).GetID();
        }

        private void Set(BaseColumn col, object value)
        {
            int i = IndexOf(col);
            if (!Equals(Values[i], value))
            {
                Values[i] = value;
                Changed[i] = true;
            }
        }

        private int IndexOf(BaseColumn col)
        {
            ColumnList list = Table.TableDefinition.ColumnList;
            int i = list.IndexOf(col);
            if (i >= 0)
            {
                return i;
            }
            for (i = 0; i < list.Count; i++)
            {
                if (((BaseColumn)list[i]).InternalName == col.InternalName)
                {
                    return i;
                }
            }
            throw new DataException("The " + Table.TableDefinition.TableName + " table has no column " + col.Name + ".");
        }
    }
}
