// Stand-in for the runtime library's BaseClasses.Data.BaseColumn and its typed subclasses: column metadata
// read from the app's XML table definitions (see XmlTableDefinition) and the column's text conversions
// (current culture for display and input, with the invariant culture accepted on input). A foreign-key column
// shows the display column of the referenced row and takes either the key or that display text as input.
using System;
using System.Collections;
using System.Globalization;

namespace BaseClasses.Data
{
    public class BaseColumn
    {
        public enum ColumnTypes
        {
            String,
            Number,
            Date,
            VeryLargeString,
            Email,
            Password,
            Image,
            Boolean,
            Binary,
            File,
            Time,
            Identity,
            AutoIncrement,
            Computed,
            Timestamp,
            Aggregate
        }

        // UI name (columnUIName).
        public string Name { get; internal set; }
        public string InternalName { get; internal set; }
        public string UniqueName { get; internal set; }
        public ColumnTypes ColumnType { get; internal set; }
        public string DefaultValue { get; internal set; }
        public bool IsValuesReadOnly { get; internal set; }

        // Database side, from the definition.
        internal string DbName;
        internal bool IsPrimaryKey;
        internal bool IsIdentity;
        internal string TableKey;

        // The column's foreign key (<foreignKey> of the definition): its name, the referenced table class
        // ("ns.XxxTable, App_Code"), key column and display column (database names); all null when none.
        public string ForeignKeyName { get; internal set; }
        internal string ForeignTable;
        internal string ForeignColumn;
        internal string ForeignDisplay;

        public bool IsColumnValueTypeBoolean()
        {
            return ColumnType == ColumnTypes.Boolean;
        }

        // Formats a value given as text (the ColumnValue.ToString form) for display.
        public string Format(string value)
        {
            if (value == null || value.Length == 0)
            {
                return "";
            }
            object typed = ParseText(value);
            return FormatValue(typed);
        }

        internal bool IsDate
        {
            get { return ColumnType == ColumnTypes.Date || ColumnType == ColumnTypes.Time; }
        }

        internal bool IsNumber
        {
            get
            {
                return ColumnType == ColumnTypes.Number || ColumnType == ColumnTypes.Identity || ColumnType == ColumnTypes.AutoIncrement;
            }
        }

        internal bool IsBinary
        {
            get { return ColumnType == ColumnTypes.Image || ColumnType == ColumnTypes.Binary || ColumnType == ColumnTypes.File; }
        }

        // Converts text (current culture first, then invariant) into this column's value type; null/empty is null.
        internal object ParseText(string text)
        {
            if (text == null || text.Trim().Length == 0)
            {
                return null;
            }
            if (IsNumber)
            {
                decimal d;
                string t = text.Trim();
                if (!decimal.TryParse(t, NumberStyles.Number, CultureInfo.CurrentCulture, out d) &&
                    !decimal.TryParse(t, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out d))
                {
                    throw new ValidationException(Name + ": '" + text + "' is not a valid number.");
                }
                if (d == decimal.Truncate(d) && d >= long.MinValue && d <= long.MaxValue)
                {
                    return (long)d;
                }
                return d;
            }
            if (IsDate)
            {
                DateTime dt;
                string t = text.Trim();
                if (!DateTime.TryParse(t, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt) &&
                    !DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    throw new ValidationException(Name + ": '" + text + "' is not a valid date.");
                }
                return dt;
            }
            if (IsBinary)
            {
                return Convert.FromBase64String(text);
            }
            if (ColumnType == ColumnTypes.Boolean)
            {
                string t = text.Trim().ToLowerInvariant();
                return t == "true" || t == "1" || t == "yes" || t == "y" || t == "on";
            }
            return text;
        }

        // Input text (UI or import) as a value: for a foreign key also the display text of a referenced row
        // (as BaseRecord.Format shows it), which gives that row's key.
        internal object ParseInput(string text)
        {
            if (ForeignTable != null && text != null && text.Trim().Length > 0)
            {
                BaseRecord row;
                try
                {
                    row = ForeignRow(ForeignColumn, text);
                }
                catch (ValidationException)
                {
                    row = null;
                }
                if (row == null && (row = ForeignRow(ForeignDisplay, text)) != null)
                {
                    return row.GetValue(ForeignTableColumn(row.Table, ForeignColumn)).Value;
                }
            }
            return ParseText(text);
        }

        // The display column's text of the row a foreign-key value refers to; null when the column has no
        // foreign key or no row has the value.
        internal string FormatForeign(object value)
        {
            if (ForeignTable == null || value == null)
            {
                return null;
            }
            BaseRecord row = ForeignRow(ForeignColumn, ColumnValue.ToText(value));
            return row == null ? null : row.Format(ForeignTableColumn(row.Table, ForeignDisplay));
        }

        // The first row of the referenced table whose column (database name) has the value given as text.
        private BaseRecord ForeignRow(string columnName, string text)
        {
            PrimaryKeyTable table = PrimaryKeyTable.GetInstance(ForeignTable);
            BaseFilter filter = new ColumnValueFilter(ForeignTableColumn(table, columnName), text, BaseFilter.ComparisonOperator.EqualsTo);
            ArrayList rows = table.GetRecordList(filter, null, BaseTable.MIN_PAGE_NUMBER, BaseTable.MIN_BATCH_SIZE);
            return rows.Count == 0 ? null : (BaseRecord)rows[0];
        }

        private static BaseColumn ForeignTableColumn(PrimaryKeyTable table, string dbName)
        {
            foreach (BaseColumn col in table.TableDefinition.ColumnList)
            {
                if (string.Equals(col.DbName, dbName, StringComparison.OrdinalIgnoreCase))
                {
                    return col;
                }
            }
            throw new DataException("The " + table.TableDefinition.TableName + " table has no column " + dbName + ".");
        }

        // Display text of a typed value.
        internal string FormatValue(object value)
        {
            if (value == null)
            {
                return "";
            }
            if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
                return dt.TimeOfDay == TimeSpan.Zero ? dt.ToString("d", CultureInfo.CurrentCulture) : dt.ToString("G", CultureInfo.CurrentCulture);
            }
            return ColumnValue.ToText(value);
        }
    }

    public class StringColumn : BaseColumn
    {
    }

    public class NumberColumn : BaseColumn
    {
    }

    public class DateColumn : BaseColumn
    {
    }

    public class ClobColumn : BaseColumn
    {
    }

    public class ImageColumn : BaseColumn
    {
    }

    public class PasswordColumn : BaseColumn
    {
    }

    public class EmailColumn : BaseColumn
    {
    }
}
