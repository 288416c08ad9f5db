// Stand-in for the runtime library's BaseClasses.Data.ColumnValue: one typed cell value (null allowed).
// ToString gives the value's text in the current culture, which the column conversions read back.
using System;
using System.Globalization;

namespace BaseClasses.Data
{
    public class ColumnValue
    {
        internal readonly object Value;

        internal ColumnValue(object value)
        {
            Value = value;
        }

        public ColumnValue(string value) : this((object)value) { }
        public ColumnValue(int value) : this((object)value) { }
        public ColumnValue(long value) : this((object)value) { }
        public ColumnValue(double value) : this((object)value) { }
        public ColumnValue(decimal value) : this((object)value) { }
        public ColumnValue(DateTime value) : this((object)value) { }
        public ColumnValue(byte[] value) : this((object)value) { }

        public bool IsNull
        {
            get { return Value == null; }
        }

        public int ToInt32()
        {
            if (Value == null)
            {
                return 0;
            }
            if (Value is string)
            {
                return Convert.ToInt32(decimal.Parse((string)Value, NumberStyles.Number, CultureInfo.CurrentCulture));
            }
            return Convert.ToInt32(Value, CultureInfo.InvariantCulture);
        }

        public DateTime ToDateTime()
        {
            if (Value == null)
            {
                return DateTime.MinValue;
            }
            if (Value is string)
            {
                return DateTime.Parse((string)Value, CultureInfo.CurrentCulture);
            }
            return Convert.ToDateTime(Value, CultureInfo.InvariantCulture);
        }

        public byte[] ToBinary()
        {
            return Value as byte[];
        }

        public override string ToString()
        {
            return ToText(Value);
        }

        internal static string ToText(object value)
        {
            if (value == null)
            {
                return "";
            }
            if (value is byte[])
            {
                return Convert.ToBase64String((byte[])value);
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("G", CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
