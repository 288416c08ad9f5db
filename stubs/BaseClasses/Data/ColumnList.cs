// Stand-in for the runtime library's BaseClasses.Data.ColumnList: the ordered columns of a table definition
// (index = ColumnNum), an ArrayList (callers cast it to one) with lookups by name.
using System;
using System.Collections;

namespace BaseClasses.Data
{
    public class ColumnList : ArrayList
    {
        // Column whose unique name matches, or null.
        public BaseColumn GetByUniqueName(string name)
        {
            foreach (BaseColumn col in this)
            {
                if (string.Equals(col.UniqueName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return col;
                }
            }
            return null;
        }

        // Column matching by unique, database, internal or UI name, or null.
        public BaseColumn GetByAnyName(string name)
        {
            BaseColumn found = GetByUniqueName(name);
            if (found != null)
            {
                return found;
            }
            foreach (BaseColumn col in this)
            {
                if (string.Equals(col.DbName, name, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(col.InternalName, name, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(col.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return col;
                }
            }
            return null;
        }
    }
}
